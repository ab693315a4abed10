/*
 * A user control for the main page that ties volume, mute and hardware-preset controls to the
 * shared device enumerator from ObjectProvider. The constructor captures the APOHwPreset object
 * and subscribes to its PropertyChanged event. The Loaded handler creates the bindings and fills
 * the preset combo box. When the preset's PresetNames changes, the combo box is rebuilt on the UI
 * thread. When the user picks an entry, its index is written back to PresetIndex. The combo box's
 * SelectionChanged handler is detached during each rebuild, so a rebuild never writes an index
 * back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using TorneMex;

namespace RalvoNia.HP
{
    /// <summary>
    /// Interaction logic for HaswellMainPage.xaml
    /// </summary>
    public partial class HaswellMainPage : UserControl
    {
        public delegate void UpdatePresetListDelegate();
        private ZALNORIADevice _PlaybackDev = null;
        /// <summary>
        /// Read once in the constructor. While it is null, the preset combo box and the beats check
        /// box are never filled or bound, and every preset method returns early.
        /// </summary>
        private APOHwPreset _APOHwPreset = null;

        public HaswellMainPage()
        {
            try
            {
                InitializeComponent();

                var renderDevList = ObjectProvider.Instance.ZALNORIADeviceEnumerator.RenderDevices;
                _APOHwPreset = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.APOHWPreset;

                if (_APOHwPreset != null)
                    _APOHwPreset.PropertyChanged += new PropertyChangedEventHandler(APOHwPreset_PropertyChanged);
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Runs on every Loaded event. A repeated SetBinding replaces the earlier binding on the
        /// same property, and the preset list is rebuilt from scratch.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            BindingVolume();
            BindingHwPreset();
        }

        /// <summary>
        /// Slider.Value and ToggleButton.IsChecked bind two-way by default, so moving a slider or
        /// toggling mute writes back to the enumerator. The volume levels pass through
        /// VolumeConverter and the mute flags do not. An exception skips the remaining bindings and
        /// is logged.
        /// </summary>
        private void BindingVolume()
        {
            try
            {
                System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
                binding.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
                binding.Path = new PropertyPath("MasterRendVolLevel");
                binding.Converter = ObjectProvider.VolumeConverter;
                this.Slider_VolumeMain.SetBinding(Slider.ValueProperty, binding);

                System.Windows.Data.Binding binding2 = new System.Windows.Data.Binding();
                binding2.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
                binding2.Path = new PropertyPath("MasterCapVolLevel");
                binding2.Converter = ObjectProvider.VolumeConverter;
                this.Slider_VolumeRec.SetBinding(Slider.ValueProperty, binding2);

                System.Windows.Data.Binding binding3 = new System.Windows.Data.Binding();
                binding3.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
                binding3.Path = new PropertyPath("MasterRenderMute");
                this.Btn_RenderMute.SetBinding(ToggleButton.IsCheckedProperty, binding3);

                System.Windows.Data.Binding binding4 = new System.Windows.Data.Binding();
                binding4.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
                binding4.Path = new PropertyPath("MasterCapMute");
                this.Btn_CaptureMute.SetBinding(ToggleButton.IsCheckedProperty, binding4);
            }
            catch (System.Exception e)
            {
                App.Log(e);
            }
        }

        private void BindingHwPreset()
        {
            if (_APOHwPreset == null)
                return;

            UpdateHwPresetList();

            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = _APOHwPreset;
            binding.Path = new PropertyPath("BeatsOn");
            this.CheckBox_beatsOnOff.SetBinding(ToggleButton.IsCheckedProperty, binding);
        }

        /// <summary>
        /// PropertyChanged may be raised off the UI thread. Dispatcher.Invoke runs the rebuild on
        /// the UI thread and blocks the caller until it finishes. Other property names are ignored.
        /// </summary>
        void APOHwPreset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PresetNames")
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UpdatePresetListDelegate(UpdateHwPresetList));
            }
        }

        private void UpdateHwPresetList()
        {
            if (_APOHwPreset == null)
                return;

            try
            {
                // Detaching first means that clearing, refilling and selecting items here does not
                // run Combobox_HwPreset_SelectionChanged, which would otherwise push an index back
                // to PresetIndex.
                this.Combobox_HwPreset.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(Combobox_HwPreset_SelectionChanged);
            }
            catch (System.Exception)
            {
            }

            this.Combobox_HwPreset.SelectedIndex = 0;
            this.Combobox_HwPreset.Items.Clear();

            ComboBoxItem item;
            foreach (var name in _APOHwPreset.PresetNames)
            {
                item = new ComboBoxItem();
                item.Content = name;
                item.Style = Application.Current.FindResource("ComboBoxItemStyle1") as Style;

                this.Combobox_HwPreset.Items.Add(item);
            }

            // Only an index inside the rebuilt list is selected. For example, with 3 names, a
            // PresetIndex of 3 or -1 leaves no item selected.
            if ((_APOHwPreset.PresetIndex >= 0) && (_APOHwPreset.PresetIndex < this.Combobox_HwPreset.Items.Count))
                this.Combobox_HwPreset.SelectedItem = this.Combobox_HwPreset.Items[_APOHwPreset.PresetIndex];

            // Reattached only after the selection is set, so only user picks reach the handler.
            this.Combobox_HwPreset.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(Combobox_HwPreset_SelectionChanged);
        }

        void Combobox_HwPreset_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A SelectedIndex of -1 (nothing selected) is ignored. The inequality check skips
            // writing an index that PresetIndex already holds.
            if (this.Combobox_HwPreset.SelectedIndex >= 0 && _APOHwPreset.PresetIndex != this.Combobox_HwPreset.SelectedIndex)
            {
                _APOHwPreset.PresetIndex = this.Combobox_HwPreset.SelectedIndex;
            }
        }
    }
}
