/*
 * Links a power-management settings panel and a seconds spinner to the shared PowerMgr object
 * reached through ObjectProvider's device enumerator. The spinner and PowerSec are kept in step
 * both ways: user edits write PowerSec, and PropertyChanged notifications for PowerSec write back
 * to the spinner. The constructor subscribes to those notifications, and Loaded binds the panel's
 * DataContext and gives the spinner its first value. The radio button handlers swap the button's
 * localized label and can switch power saving off. Two buttons open the system Sound control panel
 * and restore all common settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RalvoNia.HP
{
    /// <summary>
    /// AdvanceMiniPage.xaml 的交互逻辑
    /// </summary>
    public partial class AdvanceMiniPage : System.Windows.Controls.UserControl
    {
        public AdvanceMiniPage()
        {
            this.InitializeComponent();
            // Any exception while reaching PowerMgr is swallowed, so the control is still
            // constructed. In that case the spinner does not follow later PowerSec changes.
            try
            {
                ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PropertyChanged += OnPowerPropertyChanged;
            }
            catch
            {
                
            }
        }
        private void launchBtn_Click(object sender, RoutedEventArgs e)
        {
            // Starts the Windows Sound control panel applet through the shell.
            System.Diagnostics.Process.Start("mmsys.cpl");
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // A failure in creating the binding or reading PowerSec is swallowed, and the panel is
            // left without a DataContext binding.
            try
            {
                Binding targetBinding = BindingHelper.Instance.CreatePowerMgr();
                this.powerManagementPanel.SetBinding(UserControl.DataContextProperty, targetBinding);
                // PowerSec is an int and the spinner's Value is a decimal, so the value is widened
                // here.
                this.powerSecNumericUpDown.Value = (decimal)ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSec;
            }
            catch (Exception)
            {
                
            }
        }

        private void advancedPowerSavingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The old Content binding is removed before the new localized string binding is
            // attached. While the button is checked, its label names the opposite action
            // (IDS_Disable).
            BindingOperations.ClearBinding(this.advancedPowerSavingRadioButton, ContentProperty);
            advancedPowerSavingRadioButton.SetBinding(ContentProperty, (Binding)BindingHelper.Instance.CreateStringBinding("IDS_Disable"));
        }

        private void advancedPowerSavingRadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            BindingOperations.ClearBinding(this.advancedPowerSavingRadioButton, ContentProperty);
            advancedPowerSavingRadioButton.SetBinding(ContentProperty, (Binding)BindingHelper.Instance.CreateStringBinding("IDS_IM_ENABLE"));
            // PowerEnable is written only when PowerMgr reports it as available. Checking the
            // button does not set PowerEnable to true in this handler.
            if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerEnableAvailable)
            {
                ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerEnable = false;
            }
        }
        private void NumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            // Convert.ToInt32 rounds a decimal to the nearest integer, and ties go to the even
            // number. For example, 2.5 becomes 2 and 3.5 becomes 4.
            ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSec = Convert.ToInt32(this.powerSecNumericUpDown.Value);
        }
        private void OnPowerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only PowerSec changes are mirrored into the spinner; other property names are
            // ignored.
            if (e.PropertyName == "PowerSec")
            {
                this.powerSecNumericUpDown.Value = ObjectProvider.Instance.ZALNORIADeviceEnumerator.PowerMgr.PowerSec;
            }
        }

        private void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            // Restores every setting through the enumerator's shared CommonParts object, not only
            // the settings shown on this page.
            TorneMex.ZALNORIACommonParts comonParst = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts;
            comonParst.RestoreAll();
        }
    }
}
