/*
 * Builds the master volume pages, each a stack of a localised title, a 0 to 100 slider and a mute
 * check box, with the last two bound to device enumerator properties whose names the subclass
 * passes in. VolumePlaybackPage passes the render properties and VolumeRecordPage the capture
 * ones, so both pages share one layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace RalvoNia.HP
{
    /// <summary>
    /// A master volume slider and mute toggle, bound to the enumerator's values of one kind of
    /// device.
    /// </summary>
    public abstract class MasterVolumePage : UserControl
    {
        protected MasterVolumePage(string titleId, string volumeProperty, string muteProperty)
        {
            StackPanel panel = new StackPanel();

            TextBlock title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, BindingHelper.Instance.CreateStringBinding(titleId));
            panel.Children.Add(title);

            Slider volume = new Slider();
            volume.Minimum = 0;
            volume.Maximum = 100;
            Binding volumeBinding = new Binding(volumeProperty);
            volumeBinding.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
            volumeBinding.Converter = ObjectProvider.VolumeConverter;
            // Slider.Value and ToggleButton.IsChecked bind two-way by default, so moving the
            // slider or ticking mute writes back to the enumerator, through the converter for the
            // volume, without any Mode being set.
            volume.SetBinding(RangeBase.ValueProperty, volumeBinding);
            panel.Children.Add(volume);

            CheckBox mute = new CheckBox();
            mute.SetBinding(ContentControl.ContentProperty, BindingHelper.Instance.CreateStringBinding("IDS_MUTE"));
            Binding muteBinding = new Binding(muteProperty);
            muteBinding.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
            mute.SetBinding(ToggleButton.IsCheckedProperty, muteBinding);
            panel.Children.Add(mute);

            Content = panel;
        }
    }

    public class VolumePlaybackPage : MasterVolumePage
    {
        /// <summary>
        /// The property names must match the enumerator's exactly, since a wrong name leaves the
        /// control unbound and raises no exception.
        /// </summary>
        public VolumePlaybackPage() : base("IDS_PLAYBACK_VOLUME", "MasterRendVolLevel", "MasterRenderMute")
        {
        }
    }

    public class VolumeRecordPage : MasterVolumePage
    {
        public VolumeRecordPage() : base("IDS_RECORD_VOLUME", "MasterCapVolLevel", "MasterCapMute")
        {
        }
    }
}
