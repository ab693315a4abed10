using System.ComponentModel;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// Advanced settings of the panel: whether the popup shows when a jack is plugged in, and
    /// whether the centre and LFE channels are swapped. The values are kept in the audio
    /// service's shared state, which the service and the driver read; the Available flags are
    /// OEM configuration of the panel.
    /// </summary>
    public class ZALNORIAAdvSettings : INotifyPropertyChanged
    {
        private const string Group = "Advanced";

        private ZALNORIADeviceEnumerator _Portal;

        public event PropertyChangedEventHandler PropertyChanged;

        internal ZALNORIAAdvSettings(ZALNORIADeviceEnumerator portal)
        {
            _Portal = portal;
        }

        private bool Read(string key, bool defaultValue)
        {
            return _Portal.ReadSetting(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_STATE, ZALNORIA_EApp.ZALNORIA_eApp_Shared, Group, key, defaultValue ? 1u : 0u) != 0;
        }

        private void Write(string key, bool value)
        {
            _Portal.Storage.SetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_STATE, ZALNORIA_EApp.ZALNORIA_eApp_Shared, Group, key, value ? 1u : 0u);
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(key));
        }

        /// <summary>
        /// Whether the device-plugged popup is shown when a jack is plugged in.
        /// </summary>
        public bool PopupEventDialog
        {
            get { return Read("PopupEventDialog", true); }
            set { Write("PopupEventDialog", value); }
        }

        public bool SwapCenterLfe
        {
            get { return Read("SwapCenterLfe", false); }
            set { Write("SwapCenterLfe", value); }
        }

        /// <summary>
        /// Puts the values back to the ones read when nothing is stored.
        /// </summary>
        internal void Restore()
        {
            PopupEventDialog = true;
            SwapCenterLfe = false;
        }

        public bool PopUpCheckBoxAvailable
        {
            get { return _Portal.IsAvailable("Config_PopUpCheckBoxAvailable"); }
        }

        public bool SwapCenterLfeAvailable
        {
            get { return _Portal.IsAvailable("Config_SwapCenterLfeAvailable"); }
        }
    }
}
