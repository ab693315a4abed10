using System.ComponentModel;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// The codec's power saving: whether it powers down when idle and after how many seconds.
    /// The values are kept in the audio service's shared state, which the driver reads; the
    /// Available flags are OEM configuration of the panel.
    /// </summary>
    public class ZALNORIAPowerMgr : INotifyPropertyChanged
    {
        private const string Group = "PowerManagement";
        private const uint DefaultPowerSec = 10;

        private ZALNORIADeviceEnumerator _Portal;

        public event PropertyChangedEventHandler PropertyChanged;

        internal ZALNORIAPowerMgr(ZALNORIADeviceEnumerator portal)
        {
            _Portal = portal;
        }

        private uint Read(string key, uint defaultValue)
        {
            return _Portal.ReadSetting(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_STATE, ZALNORIA_EApp.ZALNORIA_eApp_Shared, Group, key, defaultValue);
        }

        private void Write(string key, uint value, string propertyName)
        {
            _Portal.Storage.SetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_STATE, ZALNORIA_EApp.ZALNORIA_eApp_Shared, Group, key, value);
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Seconds of silence before the codec powers down.
        /// </summary>
        public int PowerSec
        {
            get { return (int)Read("PowerSec", DefaultPowerSec); }
            set { Write("PowerSec", (uint)value, "PowerSec"); }
        }

        public bool PowerEnable
        {
            get { return Read("PowerEnable", 1) != 0; }
            set { Write("PowerEnable", value ? 1u : 0u, "PowerEnable"); }
        }

        /// <summary>
        /// Puts the values back to the ones read when nothing is stored.
        /// </summary>
        internal void Restore()
        {
            PowerSec = (int)DefaultPowerSec;
            PowerEnable = true;
        }

        public bool PowerSecAvailable
        {
            get { return _Portal.IsAvailable("Config_PowerSecAvailable"); }
        }

        public bool PowerNoticeAvailable
        {
            get { return _Portal.IsAvailable("Config_PowerNoticeAvailable"); }
        }

        public bool PowerEnableAvailable
        {
            get { return _Portal.IsAvailable("Config_PowerEnableAvailable"); }
        }
    }
}
