/*
 * Drives the capture-side voice processing options: noise suppression and echo cancellation from
 * CommonParts.speexFun, beam forming, and far field. Bindings are built in code against the APO
 * objects found on the capture devices. They are rebuilt when the default device changes, so that
 * each check box and panel follows the current object. The click handlers keep noise reduction and
 * beam forming from both staying on. checkBox_Checked picks illustration images from the current
 * check states and the far-field option.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace RalvoNia.HP
{
    /// <summary>
    /// BeatsSpeexPageOldTips.xaml 的交互逻辑
    /// </summary>
    public partial class BeatsSpeexPageOldTips : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Noise suppression and echo cancellation object read from CommonParts.speexFun. When it
        /// is null, checkBox_Checked passes bDefused as true, and the NS and AEC bindings are not
        /// rebuilt.
        /// </summary>
        private TorneMex.IDTAPOSpeex _APOSpeex;
        /// <summary>
        /// Beam forming APO chosen by refreshBFObj. If it is null at load time, Panel_Beamforming
        /// is collapsed.
        /// </summary>
        private TorneMex.IDTAPOBeamForming _APOBeamFormingfun;
        /// <summary>
        /// Far-field APO found by the scan in UserControl_Loaded; it is set only there and not on a
        /// default device change.
        /// </summary>
        private TorneMex.IDTAPOFarField _FarFieldAPO;

        public BeatsSpeexPageOldTips()
        {
            this.InitializeComponent();
            // The handler stays attached for the life of the control, so every default device
            // change rebinds the speex panels.
            ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.DefaultDeviceChanged += this.DefaultDeviceChangeHandler;
            this.noiseReduceCheckBox.Click += new System.Windows.RoutedEventHandler(this.noiseReduceCheckBox_Click);
            this.beamCheckBox.Click += new System.Windows.RoutedEventHandler(this.beamCheckBox_Click);
        }
        private void beamCheckBox_Click(object sender, RoutedEventArgs e)
        {
            bool noiseReduce = this.noiseReduceCheckBox.IsChecked.Value;
            bool beam = this.beamCheckBox.IsChecked.Value;
            // Beam forming wins when both are on after a beam click. For example, with noise
            // reduction checked and beam just checked, SpeexNS is set false and the noise box is
            // unchecked.
            if (noiseReduce && beam)
            {
                if (_APOSpeex != null)
                {
                    _APOSpeex.SpeexNS = false;
                }
                this.noiseReduceCheckBox.IsChecked = false;
            }   
        }
        void noiseReduceCheckBox_Click(object sender, RoutedEventArgs e)
        {
            bool noiseReduce = this.noiseReduceCheckBox.IsChecked.Value;
            if (_APOSpeex != null)
            {
                // The noise reduction state is pushed to the APO directly from this handler.
                _APOSpeex.SpeexNS = noiseReduce;
            }
            if (_APOBeamFormingfun == null)
            {
                return;
            }
            // This is the reverse rule: turning noise reduction on clears Enable on the beam
            // forming APO, which beamCheckBox is bound to through BindingSpeexBFCheck.
            if (noiseReduce && _APOBeamFormingfun.Enable)
            {
                _APOBeamFormingfun.Enable = false;
            }   
        }

        /// <summary>
        /// Default device changed handler.
        /// </summary>
        private void DefaultDeviceChangeHandler(object sender, EventArgs e)
        {
            // The objects are refreshed first so that the bindings rebuilt below point at the
            // objects for the new device.
            this.refreshBFObj();
            if (_APOSpeex != null)
            {
                this.BindingSpeexNC();
                this.BindingNSPanelEnable();
                this.BindingSpeexAEC();
                this.BindingAECPanelEnable();
            }
        }
        private void refreshBFObj()
        {
            object newObj = null;
            // Both cached objects are cleared first, so a device set without the APO leaves them
            // null.
            _APOBeamFormingfun = null;
            _APOSpeex = null;
            // speexFun is reset to null and then read back, so _APOSpeex takes whatever the getter
            // yields after the reset.
            ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.speexFun = null;
            _APOSpeex = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.speexFun;
            foreach (TorneMex.ZALNORIADevice captureDevice in ObjectProvider.Instance.ZALNORIADeviceEnumerator.CaptureDevices)
            {
                foreach (TorneMex.IDTAPO iApo in captureDevice.APOs)
                {
                    // The first BeamForming APO found is kept, but a later one replaces it when
                    // its device is internal, a ZALNORIA device and of type
                    // DT_Headset_1_Microphone. For example, with an external device A and an
                    // internal headset-mic device B, both carrying BeamForming, B's APO is chosen.
                    // If only A has one, A's is kept.
                    if (iApo.Name == "BeamForming")
                    {
                        if (newObj == null)
                        {
                            newObj = iApo;
                        }
                        else
                        {
                            if (captureDevice.IsInternalDevice && captureDevice.IsZALNORIADevice && captureDevice.DeviceTypeValue == TorneMex.EDeviceType.DT_Headset_1_Microphone)
                            {
                                newObj = iApo;
                            }
                        }
                    }
                }
            }
            if (newObj != null)
            {
                // The explicit cast throws InvalidCastException if the chosen APO does not
                // implement IDTAPOBeamForming.
                _APOBeamFormingfun = (TorneMex.IDTAPOBeamForming)newObj;
            }
        }


        /// <summary>
        /// UserControl_Loaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
                // Sets the illustration from the XAML initial check states before any binding is
                // attached.
                this.checkBox_Checked(this, new RoutedEventArgs());
                TimeLogger.LogStart("Start Log RecordingPage Time:");
                this.refreshBFObj();
                
                if (this._APOSpeex != null)
                {
                    bool bNC = this._APOSpeex.SpeexNS;
                    // The noise reduction state is copied into the box once here and written back
                    // by noiseReduceCheckBox_Click.
                    this.noiseReduceCheckBox.IsChecked = bNC;
                    this.BindingSpeexNC();
                    this.BindingNSPanelEnable();
                    this.BindingSpeexAEC();
                    this.BindingAECPanelEnable();
                }

                foreach (TorneMex.ZALNORIADevice captureDevice in ObjectProvider.Instance.ZALNORIADeviceEnumerator.CaptureDevices)
                {
                    foreach (TorneMex.IDTAPO iApo in captureDevice.APOs)
                    {
                        // Every APO of every capture device is checked; if several are far-field
                        // APOs, the last one found is kept.
                        if (iApo is TorneMex.IDTAPOFarField)
                        {
                            _FarFieldAPO = iApo as TorneMex.IDTAPOFarField;
                        }
                    }
                }
                if (this._APOBeamFormingfun != null)
                {
                    this.BindingSpeexBFCheck();
                    this.BindingSpeexLBFAvaliable();
                    this.BindingSpeexLBF();
                    this.BindingSpeexABFAvaiable();
                    this.BindingSpeexABF();
                }
                else
                {
                    // Collapsed rather than disabled, so the beam forming section takes no layout
                    // space.
                    this.Panel_Beamforming.Visibility = Visibility.Collapsed;
                }
                if (this._FarFieldAPO != null)
                {
                    this.BindingFarField();
                }
                else
                {
                    this.CheckBox_FarField.Visibility = Visibility.Collapsed;
                }
        }

        #region binding code
        
        private void BindingSpeexNC()
        {

        }
        private void BindingNSPanelEnable()
        {
            // UserControl.IsEnabledProperty is the same dependency property as
            // UIElement.IsEnabledProperty, so this clear removes the binding set below on an
            // earlier call.
            BindingOperations.ClearBinding(this.NSPanel, UserControl.IsEnabledProperty);
            System.Windows.Data.Binding targetBinding = new System.Windows.Data.Binding();
            targetBinding.Source = _APOSpeex;
            targetBinding.Path = new PropertyPath("SpeexNSAvailable");
            // OneWay, because availability is only read by the panel and never written back.
            targetBinding.Mode = System.Windows.Data.BindingMode.OneWay;
            this.NSPanel.SetBinding(System.Windows.UIElement.IsEnabledProperty, targetBinding);

        }

        private void BindingSpeexAEC()
        {
            BindingOperations.ClearBinding(this.acousticCheckBox, ToggleButton.IsCheckedProperty);
            System.Windows.Data.Binding targetBinding = new System.Windows.Data.Binding();
            targetBinding.Source = _APOSpeex;
            targetBinding.Path = new PropertyPath("SpeexAEC");
            // TwoWay, so clicking the check box writes SpeexAEC on the APO.
            targetBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            this.acousticCheckBox.SetBinding(ToggleButton.IsCheckedProperty, targetBinding);
        }
        private void BindingAECPanelEnable()
        {
            BindingOperations.ClearBinding(this.AECPanel, UserControl.IsEnabledProperty);
            System.Windows.Data.Binding targetBinding = new System.Windows.Data.Binding();
            targetBinding.Source = _APOSpeex;
            targetBinding.Path = new PropertyPath("SpeexAECAvailable");
            targetBinding.Mode = System.Windows.Data.BindingMode.OneWay;
            this.AECPanel.SetBinding(System.Windows.UIElement.IsEnabledProperty, targetBinding);
        }




        private void BindingSpeexBFCheck()
        {
            BindingOperations.ClearBinding(this.beamCheckBox, ToggleButton.IsCheckedProperty);
            System.Windows.Data.Binding targetBinding = new System.Windows.Data.Binding();
            targetBinding.Source = _APOBeamFormingfun;
            targetBinding.Path = new PropertyPath("Enable");
            targetBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            this.beamCheckBox.SetBinding(ToggleButton.IsCheckedProperty, targetBinding);
        }
        private void BindingSpeexLBFAvaliable()
        {
            // The light beam panel is shown or hidden from LightBFAvailable through the shared
            // BoolVisibilityConverter.
            BindingOperations.ClearBinding(this.Panel_LightBF, UserControl.VisibilityProperty);
            Binding targetBinding = new Binding();
            targetBinding.Source = _APOBeamFormingfun;
            targetBinding.Path = new PropertyPath("LightBFAvailable");
            targetBinding.Mode = BindingMode.OneWay;
            targetBinding.Converter = ObjectProvider.BoolVisibilityConverter;
            this.Panel_LightBF.SetBinding(UserControl.VisibilityProperty, targetBinding);
        }

        private void BindingSpeexLBF()
        {
            // CheckBox.IsCheckedProperty is ToggleButton.IsCheckedProperty, so the binding applies
            // to the radio button as well.
            BindingOperations.ClearBinding(this.Radio_LightBF, CheckBox.IsCheckedProperty);
            Binding targetBinding = new Binding();
            targetBinding.Source = _APOBeamFormingfun;
            targetBinding.Path = new PropertyPath("LightBeamForming");
            targetBinding.Mode = BindingMode.TwoWay;
            this.Radio_LightBF.SetBinding(CheckBox.IsCheckedProperty, targetBinding);
        }

        private void BindingSpeexABFAvaiable()
        {
            // The aggressive beam panel follows AggressiveBFAvailable in the same way as the light
            // beam panel.
            BindingOperations.ClearBinding(this.Panel_AggressiveBF, UserControl.VisibilityProperty);
            Binding targetBinding = new Binding();
            targetBinding.Source = _APOBeamFormingfun;
            targetBinding.Path = new PropertyPath("AggressiveBFAvailable");
            targetBinding.Mode = BindingMode.OneWay;
            targetBinding.Converter = ObjectProvider.BoolVisibilityConverter;
            this.Panel_AggressiveBF.SetBinding(UserControl.VisibilityProperty, targetBinding);
        }

        private void BindingSpeexABF()
        {
            BindingOperations.ClearBinding(this.Radio_AggressiveBF, CheckBox.IsCheckedProperty);
            Binding targetBinding = new Binding();
            targetBinding.Source = _APOBeamFormingfun;
            targetBinding.Path = new PropertyPath("AggressiveBeamForming");
            targetBinding.Mode = BindingMode.TwoWay;
            this.Radio_AggressiveBF.SetBinding(CheckBox.IsCheckedProperty, targetBinding);
        }

        private void BindingFarField()
        {
            // The far-field check box is bound TwoWay to the Enable property of the far-field APO.
            BindingOperations.ClearBinding(this.CheckBox_FarField, CheckBox.IsCheckedProperty);
            Binding targetBinding = new Binding();
            targetBinding.Source = _FarFieldAPO;
            targetBinding.Path = new PropertyPath("Enable");
            targetBinding.Mode = BindingMode.TwoWay;
            this.CheckBox_FarField.SetBinding(CheckBox.IsCheckedProperty, targetBinding);
        }
        #endregion

        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            bool bNC = this.noiseReduceCheckBox.IsChecked.Value;
            bool bAEC = this.acousticCheckBox.IsChecked.Value;
            bool bBM = this.beamCheckBox.IsChecked.Value;
            bool bLight = this.Radio_LightBF.IsChecked.Value;
            // With no speex object, bDefused is passed as true so the image list can pick its
            // image for that case.
            bool bDefused = false;
            if (this._APOSpeex == null)
            {
                bDefused = true;
            }
            // The app-wide flag is copied before the lookup so that GetBitmapImage uses the
            // current mode.
            SpeexImageList.Instance.bAllInOneMode = App.bAllInOneMode;
            speexImage.Source = SpeexImageList.Instance.GetBitmapImage(bNC, bAEC, bBM, bLight, bDefused);

            SpeexImageField.Source = SpeexImageList.Instance.GetBitmapImage(this.CheckBox_FarField.IsChecked.Value);
            // IsChecked == true is false for both unchecked and indeterminate. The grid is 300
            // high when far field is on, and 250 otherwise.
            if (this.CheckBox_FarField.IsChecked == true)
            {
                Grid_SpeexImage.Height = 300d;
            }
            else
            {
                Grid_SpeexImage.Height = 250d;
            }
        }

    }
}
