/*
 * Wires a page of sound-effect controls to the device's effect object once the page is idle. On
 * Initialized it loads two images and queues DoBindings at ApplicationIdle priority. DoBindings
 * shows a wait cursor and fetches the effect object from ObjectProvider. When that object is not
 * null, it binds two checkboxes, three radio buttons and one slider through BindingHelper, timing
 * each step with TimeLogger. The reset and save buttons call the same object directly, and every
 * binding and button call swallows its own exceptions, so one failing control leaves the others
 * working.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PRIVEVEX.Properties;
using TorneMex;

namespace RalvoNia.HP
{
    /// <summary>
    /// Interaction logic for ListeningPage.xaml
    /// </summary>
    public partial class ListeningPage : UserControl
    {
        public ListeningPage()
        {
            DateTime startTime = DateTime.Now;
            InitializeComponent();
        }

        #region Initialization

        /// <summary>
        /// Delegate type used only to hand DoBindings to Dispatcher.BeginInvoke.
        /// </summary>
        delegate void AdditionalInitializationDelegate();

        private void Page_Initialized(object sender, EventArgs e)
        {
            keyImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/PRIVEVEX;Component/Pages/ListeningExperience/Sonic_keyimage1.png"));
            logoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/PRIVEVEX;Component/Pages/ListeningExperience/SF_logo.png"));
            // ApplicationIdle runs DoBindings only after the dispatcher has handled
            // higher-priority work such as layout and rendering, so the page appears before the
            // device is queried.
            this.Dispatcher.BeginInvoke(new AdditionalInitializationDelegate(DoBindings), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void DoBindings()
        {
            // The previous cursor is saved so the finally block can put it back after the wait
            // cursor.
            System.Windows.Input.Cursor currentCursor = Application.Current.MainWindow.Cursor;
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                // LogEnd and the cursor restore sit in the finally block, so both happen even if
                // getting the device object throws.
                TimeLogger.LogStart("Start Log ListeningPage Time:");

                IDTAPOSonicFocus sfFun = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.SFFun;
                TimeLogger.Log("Get IDTAPOSonicFocus", true);

                // A null object leaves every control unbound; the reset and save buttons then fail
                // inside their own catch blocks.
                if (sfFun != null)
                {
                    // Each Binding method catches its own exception, so a failure in one still
                    // lets the following ones bind and log.
                    BindingSFAdaptiveVol(sfFun);
                    TimeLogger.Log("BindingSFAdaptiveVol", true);

                    BindingSFMusic(sfFun);
                    TimeLogger.Log("BindingSFMusic", true);

                    BindingSFMovie(sfFun);
                    TimeLogger.Log("BindingSFMovie", true);

                    BindingSFGame(sfFun);
                    TimeLogger.Log("BindingSFGame", true);

                    BindingSFBass(sfFun);
                    TimeLogger.Log("BindingSFBass", true);

                    BindingSFEnable(sfFun);
                    TimeLogger.Log("BindingSFEnable", true);
                }
            }
            finally
            {
                TimeLogger.LogEnd();
                Application.Current.MainWindow.Cursor = currentCursor;
            }
        }

        /// <summary>
        /// Binds the enable checkbox to the power binding from BindingHelper; the other Binding
        /// methods follow the same pattern, each with its own control, dependency property and
        /// binding.
        /// </summary>
        private void BindingSFEnable(IDTAPOSonicFocus sfFun)
        {
            try
            {
                sfEnableCheckBox.SetBinding(CheckBox.IsCheckedProperty, BindingHelper.Instance.CreateSFPowerBinding(sfFun));
            }
            catch (Exception)
            {

            }
        }

        private void BindingSFAdaptiveVol(IDTAPOSonicFocus sfFun)
        {
            try
            {
                sfAdaptiveVol.SetBinding(CheckBox.IsCheckedProperty, BindingHelper.Instance.CreateSFAvPowerBinding(sfFun));
            }
            catch (Exception)
            {

            }
        }
        private void BindingSFMusic(IDTAPOSonicFocus sfFun)
        {
            try
            {
                sfMusicOpt.SetBinding(RadioButton.IsCheckedProperty, BindingHelper.Instance.CreateSFMusicBinding(sfFun));
            }
            catch (Exception)
            {

            }
        }

        private void BindingSFMovie(IDTAPOSonicFocus sfFun)
        {
            try
            {
                sfMovieOpt.SetBinding(RadioButton.IsCheckedProperty, BindingHelper.Instance.CreateSFMovieBinding(sfFun));
            }
            catch (Exception)
            {

            }
        }

        private void BindingSFGame(IDTAPOSonicFocus sfFun)
        {
            try
            {
                sfGameOpt.SetBinding(RadioButton.IsCheckedProperty, BindingHelper.Instance.CreateSFGameBinding(sfFun));
            }
            catch (Exception)
            {

            }
        }

        private void BindingSFBass(IDTAPOSonicFocus sfFun)
        {
            try
            {
                // The slider's Value is bound through CreateSFContrastBinding, not through a
                // binding named after the slider.
                bassSlider.SetBinding(Slider.ValueProperty, BindingHelper.Instance.CreateSFContrastBinding(sfFun));
            }
            catch (Exception)
            {

            }
        }
        #endregion
        private void SFReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The object is fetched again on each click rather than kept from DoBindings, so a
                // change in ObjectProvider's current object is picked up; a null anywhere in the
                // chain is swallowed along with every other exception.
                ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.SFFun.SFReset();
            }
            catch (Exception)
            {

            }
        }
        private void SFSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.SFFun.SFSave();
            }
            catch (Exception)
            {

            }
        }

        private void sfEnableCheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
