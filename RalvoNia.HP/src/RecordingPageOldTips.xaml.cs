/*
 * Shows the noise reduction, echo cancellation and beam forming options of the
 * CommonParts.andreaFun object. Binding is deferred to the dispatcher's ApplicationIdle priority,
 * so the page appears first and a wait cursor shows while OnEndLoad binds each check box and radio
 * button. After each binding, the matching availability flag is checked, and rows for unavailable
 * features are hidden. button_Click picks an illustration from the current check states.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalvoNia.HP
{
    /// <summary>
    /// RecordingPageOldTips.xaml 的交互逻辑
    /// </summary>
    public partial class RecordingPageOldTips : System.Windows.Controls.UserControl
    {
        public RecordingPageOldTips()
        {
            InitializeComponent();
        }

        private void Page_Initialized(object sender, EventArgs e)
        {
            // Sets the illustration from the XAML initial check states before any binding exists.
            this.button_Click(this, new RoutedEventArgs());           
            // The pack URI loads an image embedded as a resource in the PRIVEVEX assembly.
            this.andreaLogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/PRIVEVEX;Component/Images/Andrea-LOGO-802-green.png", System.UriKind.Absolute));
            // BeginInvoke returns at once, and OnEndLoad runs only after the dispatcher has
            // finished higher-priority work such as layout and rendering.
            this.Dispatcher.BeginInvoke((AdditionalInitializationDelegate)OnEndLoad
              , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Additional initialization delegate.
        /// </summary>
        private delegate void AdditionalInitializationDelegate();
 
        private void OnEndLoad()
        {
            // The current cursor is saved so it can be restored once binding ends.
            System.Windows.Input.Cursor cu = System.Windows.Application.Current.MainWindow.Cursor;
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            // Any exception is swallowed. Rows bound before the failure keep their bindings, and
            // the later rows stay unbound and keep their XAML visibility.
            try
            {
                TimeLogger.LogStart("Start Log RecordingPageOldTips Time:");
                this.BindingAndreaNC();
                this.BindingAndreaNCAvailable();
                TimeLogger.Log("this.BindingAndreaNC():", true);
                this.BindingAndreaAEC();
                this.BindingAndreaAECAvailable();
                TimeLogger.Log("this.BindingAndreaAEC():", true);
                this.BindingAndreaBF();
                this.BindingAndreaBFAvailable();
                TimeLogger.Log("this.BindingAndreaBF():", true);
                this.BindingAndreaLBF();
                this.BindingAndreaLightBFAvailable();
                TimeLogger.Log("this.BindingAndreaLBF():", true);
                this.BindingAndreaABF();
                this.BindingAndreaAggresiveBFAvailable();
                TimeLogger.Log("this.BindingAndreaABF():", true);
                TimeLogger.LogEnd();
            }
            catch (Exception)
            {
            }
            finally
            {
                TimeLogger.LogEnd();        
            }

            // The cursor is restored after the try block, so it also comes back when a binding
            // step throws.
            System.Windows.Application.Current.MainWindow.Cursor = cu;
        }

        private void BindingAndreaNC()
        {
            // The binding's path and mode come from BindingHelper; only the target property is
            // chosen here.
            this.noiceReduceCheckBox.SetBinding(System.Windows.Controls.CheckBox.IsCheckedProperty,
                BindingHelper.Instance.CreateAndreaNCBinding(ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun));
        }
        private void BindingAndreaAEC()
        {
            this.acousticCheckBox.SetBinding(System.Windows.Controls.CheckBox.IsCheckedProperty, 
                BindingHelper.Instance.CreateAndreaAECBinding(ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun));
        }
        private void BindingAndreaBF()
        {
            this.beamCheckBox.SetBinding(System.Windows.Controls.CheckBox.IsCheckedProperty,
                BindingHelper.Instance.CreateAndreaBFBinding(ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun));
        }
        private void BindingAndreaLBF()
        {
            this.lightBeamRadioButton.SetBinding(System.Windows.Controls.CheckBox.IsCheckedProperty, 
                BindingHelper.Instance.CreateAndreaLBFBinding(ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun));
        }
        private void BindingAndreaABF()
        {
            this.aggressiveBeamRadioButton.SetBinding(System.Windows.Controls.CheckBox.IsCheckedProperty, 
                BindingHelper.Instance.CreateAndreaABFBinding( ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun));
        }

        private void BindingAndreaNCAvailable()
        {
            // A row is only ever hidden here and never shown again, so once collapsed it stays
            // hidden for the life of the control.
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun.PureAudioAvailable == false)
            {
                // Collapsed removes the noise reduction row from layout, while the beam rows below
                // use Hidden and keep their space.
                this.noiceReduceSP.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        private void BindingAndreaAECAvailable()
        {
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun.SpeakerphoneAvailable == false)
            {
                this.acousticSP.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        private void BindingAndreaBFAvailable()
        {
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun.MasterBeamAvailable == false)
            {
                // Hiding the master beam row also hides the sub-beam row that holds the light and
                // aggressive choices.
                this.beamSP.Visibility = System.Windows.Visibility.Hidden;
                this.subbeamSP.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        private void BindingAndreaLightBFAvailable()
        {
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun.LightBeamAvailable == false)
            {
                this.lightbeamSP.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        private void BindingAndreaAggresiveBFAvailable()
        {
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun.AggresiveBeamAvailable == false)
            {
                this.aggresivebeamSP.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            bool noiseReduce = this.noiceReduceCheckBox.IsChecked.Value;
            bool acoustic = this.acousticCheckBox.IsChecked.Value;
            bool beam = this.beamCheckBox.IsChecked.Value;
            bool lightBeam = this.lightBeamRadioButton.IsChecked.Value;
            AndreaImageList.Instance.bAllInOneMode = App.bAllInOneMode;
            // The fifth argument is always false here, unlike the speex page, which computes it.
            this.andreaImage.Source = AndreaImageList.Instance.GetBitmapImage(noiseReduce, acoustic, beam, lightBeam, false);
        }
    }
}
