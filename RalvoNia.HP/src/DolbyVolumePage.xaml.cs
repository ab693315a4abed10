/*
 * Once the control has loaded, fills its record and playback frames with the navigation objects
 * stored under the record and playback page keys; a later reload finds the record frame filled and
 * changes nothing.
 */
namespace RalvoNia.HP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DolbyVolumePage.xaml
    /// </summary>
    public partial class DolbyVolumePage : UserControl
    {
        public DolbyVolumePage()
        {
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            OnEndLoad();
        }

        private void OnEndLoad()
        {
            if (this.recordFrame.Content == null)
            {
                this.recordFrame.Content = NavigationManager.Instance.GetNavigationObject("VolumeRecordPage");
                this.playbackFrame.Content = NavigationManager.Instance.GetNavigationObject("VolumePlaybackPage");
            }
        }
    }
}
