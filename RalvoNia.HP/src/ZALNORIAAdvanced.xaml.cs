/*
 * An advanced-settings user control whose panels are shown or hidden according to availability
 * flags on the device enumerator and integers read from system-config storage. The constructor
 * reads Config_EnableCOMMHP, Config_Solvimex, Config_DTSLogoType and Config_DTSCommStr to decide
 * the multi-stream, launch and logo UI. It also watches render devices so the multi-stream button
 * label follows CommonParts visibility. The asso field is shared state: it is set from the low
 * four bits of Config_EnableCOMMHP and passed to CommonParts GetVisible and SetVisible by the
 * toggle button and by the reset. A numeric box and the power manager's PowerSec property are kept
 * in step through two event handlers. The reset button removes default settings and restores
 * everything, throttled to one run per second.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Interop;

using TorneMex;
using TorneMex.Interfaces;
using System.Threading;


namespace RalvoNia.HP
{
    /// <summary>
    /// Interaction logic for ZALNORIAAdvanced.xaml
    /// </summary>
    public partial class ZALNORIAAdvanced : UserControl
    {
        /// <summary>
        /// The low four bits of Config_EnableCOMMHP, for example 0x13 gives 3. It stays 0 when the
        /// setting is 0, and ResetBtn_Click overwrites it from a fresh read.
        /// </summary>
        private uint asso = 0;
        /// <summary>
        /// Set when Config_Solvimex is non-zero. It then hides the launch panel and allows the logo
        /// buttons.
        /// </summary>
        private bool isSolvimex = false;

        /// <summary>
        /// The target passed to Process.Start by both logo buttons. It is only filled when Solvimex
        /// is on and the string read returns 0, so an empty value makes those clicks do nothing.
        /// </summary>
        private string DTSCommString = "";
        /// <summary>
        /// Starting at construction time means a reset click within one second of creating the
        /// control is ignored as well.
        /// </summary>
        private DateTime lastReset = DateTime.Now;

        TorneMex.Interfaces.IStorageCtrl _RawStorageCtrl = null;
        /// <summary>
        /// The storage control is created on first access, which is the first GetStorageInteger
        /// call in the constructor, and then reused for every later read.
        /// </summary>
        private TorneMex.Interfaces.IStorageCtrl _StorageCtrl
        {
            get
            {
                if (_RawStorageCtrl == null)
                    _RawStorageCtrl = new TorneMex._StorageCtrl() as TorneMex.Interfaces.IStorageCtrl;
                return _RawStorageCtrl;
            }
        }

        public ZALNORIAAdvanced()
        {
            InitializeComponent();

            try
            {
                // Subscribing lets PowerSec changes made elsewhere reach the numeric box through
                // OnPowerPropertyChanged. An exception anywhere in this block skips its remaining
                // steps, and construction continues.
                ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PropertyChanged += new PropertyChangedEventHandler(OnPowerPropertyChanged);

                if (!ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSecAvailable)
                    plSecs.Visibility = Visibility.Hidden;

                if (!ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerNoticeAvailable)
                    this.PowerManagementNoticeText.Visibility = Visibility.Hidden;

                if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.AdvSettings.PopUpCheckBoxAvailable == false)
                    this.Panel_DevNotify.Visibility = Visibility.Hidden;
                else
                {
                    System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
                    binding.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator.AdvSettings;
                    binding.Path = new PropertyPath("PopupEventDialog");
                    this.Chk_DevNotify.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, binding); 
                }
            }
            catch
            {
            }

            // The swap check box is bound two-way to SwapCenterLfe only when the feature is
            // available; otherwise its panel is hidden.
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.AdvSettings.SwapCenterLfeAvailable == false)
                this.Panel_SwapCtrLFE.Visibility = Visibility.Hidden;
            else
            {
                System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
                binding.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator.AdvSettings;
                binding.Path = new PropertyPath("SwapCenterLfe");
                this.Chk_SwapCtrLFE.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, binding);
            }


            string key = "Config_EnableCOMMHP";
            string group = "";
            uint value = 0;
            int eVisible = 1;

            _StorageCtrl.GetStorageInteger(
                ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                , ZALNORIA_EApp.ZALNORIA_eApp_UI
                , group
                , key
                , out value);

            // A value of 0 hides the multi-stream panel, leaves asso at 0 and attaches no device
            // handlers.
            if (value == 0)
            {
                this.Panel_CommHP.Visibility = Visibility.Hidden;
            } else {
                // Bits 4 and 5 of the same setting are not used here; ResetBtn_Click reads them as
                // visualValue.
                asso = value & 15u;

                // Only COMMHP_DISVISIBLE relabels the button at startup. Any other result leaves
                // its existing content.
                eVisible = getCOMMHPVisibility();
                if (eVisible == COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE)
                {
                    this.Button_CommHP.SetBinding(CheckBox.ContentProperty,
                    BindingHelper.Instance.CreateStringBinding("IDS_Disable"));
                }

                // Only ZALNORIA render devices are watched, and only when the multi-stream setting
                // is non-zero. A later DeviceVisibility change relabels Button_CommHP.
                foreach (ZALNORIADevice dev1 in ObjectProvider.Instance.ZALNORIADeviceEnumerator.RenderDevices)
                {
                    if (dev1.IsZALNORIADevice == true)
                    {
                        dev1.PropertyChanged += new PropertyChangedEventHandler(dev1_PropertyChanged);
                    }
                }
            }

            string keyDTScomm = "Config_Solvimex";
            // value is reused. From here on it holds Config_Solvimex and then Config_DTSLogoType.
            value = 0;
            _StorageCtrl.GetStorageInteger(
                ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                , ZALNORIA_EApp.ZALNORIA_eApp_UI
                , group
                , keyDTScomm
                , out value);

            if (value != 0)
            {
                isSolvimex = true;
            }

            string keyDTSLogoType = "Config_DTSLogoType";
            value = 0;
            _StorageCtrl.GetStorageInteger(
                ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                , ZALNORIA_EApp.ZALNORIA_eApp_UI
                , group
                , keyDTSLogoType
                , out value);

            string keyDTSString = "Config_DTSCommStr";
            string valueDTSString = "";
            // A return of 0 is the only case in which the read string is kept as DTSCommString.
            int iRet = _StorageCtrl.GetStorageString(
                ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                , ZALNORIA_EApp.ZALNORIA_eApp_UI
                , group
                , keyDTSString
                , out valueDTSString);

            // The logo and launch buttons are made visible only when Solvimex is on and
            // Config_DTSLogoType is 1 or 2. Any other logo type leaves them as they were.
            if (isSolvimex)
            {
                this.Panel_LaunchBtn.Visibility = Visibility.Hidden;
                if (value == 1 || value == 2)
                {
                    BtnDTSLogo.Visibility = Visibility.Visible;
                    launchDTSBtn.Visibility = Visibility.Visible;
                }
                if (iRet == 0)
                {
                    DTSCommString = valueDTSString;
                }

            }

        }

        /// <summary>
        /// The visibility is re-queried on each DeviceVisibility change. COMMHP_HIDEBTN maps to the
        /// IDS_ENABLE_LFX label and COMMHP_DISVISIBLE to IDS_Disable; any other result keeps the
        /// label. Exceptions are discarded.
        /// </summary>
        private void dev1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToString() == "DeviceVisibility")
            {
                try
                {                    
                    int eVisible = getCOMMHPVisibility();
                    if (eVisible == COMMHP.IDTCOMMHP.COMMHP_HIDEBTN)
                    {
                        this.Button_CommHP.SetBinding(CheckBox.ContentProperty,
                        BindingHelper.Instance.CreateStringBinding("IDS_ENABLE_LFX"));
                    }
                    if (eVisible == COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE)
                    {
                        this.Button_CommHP.SetBinding(CheckBox.ContentProperty,
                        BindingHelper.Instance.CreateStringBinding("IDS_Disable"));
                    }

                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Returns the CommonParts visibility for the current asso, compared by callers against the
        /// COMMHP.IDTCOMMHP constants.
        /// </summary>
        private int getCOMMHPVisibility()
        {
			TorneMex.ZALNORIACommonParts parts = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts;
            return parts.GetVisible(asso);

        }

        /// <summary>
        /// Opens the Windows Sound control panel through the shell.
        /// </summary>
        private void launchBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("mmsys.cpl");
        }

        /// <summary>
        /// Toggles multi-stream visibility from its current state. From COMMHP_HIDEBTN it calls
        /// SetVisible(asso, true) and shows IDS_Disable; from any other state it calls
        /// SetVisible(asso, false) and shows IDS_ENABLE_LFX. The label is set before the
        /// CommonParts call.
        /// </summary>
        private void MultiStreamBtn_Click(object sender, RoutedEventArgs e)
        {
			ZALNORIACommonParts parts = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts;
            int eVisible = getCOMMHPVisibility();
            if (eVisible == COMMHP.IDTCOMMHP.COMMHP_HIDEBTN)
            {
                this.Button_CommHP.SetBinding(CheckBox.ContentProperty,
                    BindingHelper.Instance.CreateStringBinding("IDS_Disable"));
                parts.SetVisible(asso,true);

            }
            else 
            {
                this.Button_CommHP.SetBinding(CheckBox.ContentProperty,
                    BindingHelper.Instance.CreateStringBinding("IDS_ENABLE_LFX")); 
                parts.SetVisible(asso,false);
            }            

        }

        /// <summary>
        /// Gives the power panel the power-manager binding as its DataContext and seeds the numeric
        /// box from PowerSec. A non-zero Config_HideRestore hides the restore panel. Any exception
        /// is discarded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Data.Binding powerBinding = BindingHelper.Instance.CreatePowerMgr();

                powerManagementPanel.SetBinding(FrameworkElement.DataContextProperty, powerBinding);
                powerSecNumericUpDown.Value = ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSec;

                //Reset to Default setting
                string group = "";
                string key;
                uint value;
                key = "Config_HideRestore";
                _StorageCtrl.GetStorageInteger(
                    ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                    , ZALNORIA_EApp.ZALNORIA_eApp_UI
                    , group
                    , key
                    , out value);
                if (value != 0)
                    this.Panel_Restore.Visibility = Visibility.Hidden;	
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Checking only changes the label; it does not write PowerEnable.
        /// </summary>
        private void advancedPowerSavingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            System.Windows.Data.BindingOperations.ClearBinding(advancedPowerSavingRadioButton, CheckBox.ContentProperty);
            this.advancedPowerSavingRadioButton.SetBinding(CheckBox.ContentProperty,
                BindingHelper.Instance.CreateStringBinding("IDS_Disable"));
        }

        /// <summary>
        /// Unchecking sets the IDS_IM_ENABLE label and turns PowerEnable off, but only when
        /// PowerEnableAvailable is true.
        /// </summary>
        private void advancedPowerSavingRadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            System.Windows.Data.BindingOperations.ClearBinding(advancedPowerSavingRadioButton, CheckBox.ContentProperty);

            this.advancedPowerSavingRadioButton.SetBinding(CheckBox.ContentProperty,
                BindingHelper.Instance.CreateStringBinding("IDS_IM_ENABLE"));

            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerEnableAvailable)
                ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerEnable = false;

        }

        private void NumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            // Convert.ToInt32 on a decimal rounds halves to even, so 2.5 becomes 2 and 3.5 becomes
            // 4.
            ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSec = Convert.ToInt32(powerSecNumericUpDown.Value);
        }

        /// <summary>
        /// Together with NumericUpDown_ValueChanged, this keeps the box and PowerSec in step in
        /// both directions. Other property names are ignored.
        /// </summary>
        private void OnPowerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PowerSec")
            {
                powerSecNumericUpDown.Value = ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSec;
            }
        }

        private void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            // The throttle: a click 0.5 s after the last completed reset returns at once, while
            // one 1.2 s later proceeds. lastReset only moves at the end of a full run.
            if (lastReset.AddSeconds(1) > DateTime.Now) return;
            
			TorneMex.ZALNORIACommonParts parts = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts;

            //Remove Default Audio settings
            string key;
            uint value;
            string group = "";
            
            // Config_DDReset is a bit mask: bit 0 resets render defaults and bit 1 resets capture
            // defaults. For example, value 3 does both and value 2 only capture.
            key = "Config_DDReset";
            
            _StorageCtrl.GetStorageInteger(
                ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                , ZALNORIA_EApp.ZALNORIA_eApp_UI
                , group
                , key
                , out value);

            if (Convert.ToBoolean(value & 1))
            {
                parts.RemoveAllDefSettings(1); //1 eRenderDev

                // Only the first visible render device is hidden, followed by a 10 ms pause and a
                // switch to default-show; the break stops after that one device.
                foreach (ZALNORIADevice dev in ObjectProvider.Instance.ZALNORIADeviceEnumerator.RenderDevices)
                {
                    if (dev.DeviceVisibility)
                    {
                        parts.SetVisibleByHandle(dev.DeviceHandle, (uint)eDeviceFormVisible.eDFVisHide);

                        Thread.Sleep(10);

                        parts.SetVisibleByHandle(dev.DeviceHandle, (uint)eDeviceFormVisible.eDFVisDefaultShow);
                        break;
                    }
                }
            }

            if (Convert.ToBoolean(value & 2))
            {
                parts.RemoveAllDefSettings(2); //2 eCaptureDev

                // Same sequence as the render loop, applied to the first visible capture device.
                foreach (ZALNORIADevice dev in ObjectProvider.Instance.ZALNORIADeviceEnumerator.CaptureDevices)
                {
                    if (dev.DeviceVisibility)
                    {
                        parts.SetVisibleByHandle(dev.DeviceHandle, (uint)eDeviceFormVisible.eDFVisHide);

                        Thread.Sleep(10);

                        parts.SetVisibleByHandle(dev.DeviceHandle, (uint)eDeviceFormVisible.eDFVisDefaultShow);
                        break;
                    }
                }
            }

            //Disable HP Stream and restore all settings
            key = "Config_EnableCOMMHP";
            {
                uint visualValue = 0;
                group = "";
                value = 0;
                _StorageCtrl.GetStorageInteger(
                    ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG
                    , ZALNORIA_EApp.ZALNORIA_eApp_UI
                    , group
                    , key
                    , out value);
                // For example, value 0x23 gives asso 3 and visualValue (0x20 >> 4) = 2.
                // Overwriting asso also changes what the multi-stream button and
                // getCOMMHPVisibility use afterwards.
                asso = value & 0x0000000f;
                visualValue = (value & 0x00000030) >> 4;

                // When asso is 0, no SetVisible call is made, but RestoreAll still runs.
                if (asso != 0)
                {
					
                    // The stored visual state sets the initial visibility: COMMHP_HIDEBTN gives
                    // false and COMMHP_DISVISIBLE gives true. Any other value leaves visibility
                    // unchanged.
                    if (visualValue == COMMHP.IDTCOMMHP.COMMHP_HIDEBTN)
                    {
                        parts.SetVisible(asso, false);
                    } 
                    if(visualValue == COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE)
                    {
                        parts.SetVisible(asso, true);
                    }
                }

                parts.RestoreAll();
                lastReset = DateTime.Now;
            }
                
        }

        /// <summary>
        /// Both logo buttons open the same DTSCommString. Exceptions from Process.Start are
        /// discarded.
        /// </summary>
        private void BtnDTSStudioLogo_click(object sender, RoutedEventArgs e)
        {
            if (DTSCommString != "")
            {
                try
                {
                    System.Diagnostics.Process.Start(DTSCommString);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Identical to the studio-logo handler: it does nothing when DTSCommString is empty.
        /// </summary>
        private void BtnDTSSoundLogo_click(object sender, RoutedEventArgs e)
        {
            if (DTSCommString != "")
            {
                try
                {
                    System.Diagnostics.Process.Start(DTSCommString);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
