using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// One audio endpoint of the driver, render or capture, known by its driver handle. Values
    /// are read from the driver on each access, so they follow changes made elsewhere.
    /// </summary>
    public class ZALNORIADevice : INotifyPropertyChanged
    {
        private IDeviceEnum _DeviceEnum;
        private IStorageCtrl _EpStorageCtrl;
        private ZALNORIAInputMonitor _InputMonitor;
        private ObservableCollection<ZALNORIAPort> _PortList;
        private ObservableCollection<IDTAPO> _APOs;

        public event PropertyChangedEventHandler PropertyChanged;

        internal ZALNORIADevice(ZALNORIADeviceEnumerator portal, IDeviceEnum deviceEnum, int deviceHandle)
        {
            this.DEPortal = portal;
            this._DeviceEnum = deviceEnum;
            this.DeviceHandle = deviceHandle;
            this.SpeakerConfig = new ZALNORIASpeakerConfig(this);
        }

        internal string GetValue(string valueName)
        {
            object value;
            // A value the driver does not report reads as an empty string.
            if (_DeviceEnum.GetDeviceValue(DeviceHandle, valueName, out value) != 0 || value == null)
                return "";
            return Convert.ToString(value);
        }

        internal bool GetFlag(string valueName)
        {
            string value = GetValue(valueName);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public ZALNORIADeviceEnumerator DEPortal { get; private set; }

        public int DeviceHandle { get; private set; }

        public string DeviceID
        {
            get { return GetValue("id"); }
        }

        public string DeviceName
        {
            get { return GetValue("name"); }
        }

        internal bool IsRenderDevice
        {
            get { return GetValue("flow") == "render"; }
        }

        public bool DeviceVisibility
        {
            get { return GetFlag("visible"); }
        }

        /// <summary>
        /// Whether this endpoint is the default device of its kind.
        /// </summary>
        internal bool IsDefault
        {
            get { return GetFlag("default"); }
        }

        public bool IsZALNORIADevice
        {
            get { return GetFlag("zalnoria"); }
        }

        public bool IsInternalDevice
        {
            get { return GetFlag("internal"); }
        }

        public EDeviceType DeviceTypeValue
        {
            get
            {
                EDeviceType type;
                return Enum.TryParse(GetValue("type"), out type) ? type : EDeviceType.DT_Unknown;
            }
        }

        /// <summary>
        /// The pins of this endpoint, read once from the driver.
        /// </summary>
        public ObservableCollection<ZALNORIAPort> PortList
        {
            get
            {
                if (_PortList == null)
                {
                    object ids;
                    _DeviceEnum.GetPortIds(DeviceHandle, out ids);
                    _PortList = new ObservableCollection<ZALNORIAPort>(((uint[])ids).Select(id => new ZALNORIAPort(this, _DeviceEnum, id)));
                }
                return _PortList;
            }
        }

        public ZALNORIASpeakerConfig SpeakerConfig { get; private set; }

        /// <summary>
        /// The effects (APOs) the driver runs on this endpoint, created once on first access.
        /// </summary>
        public ObservableCollection<IDTAPO> APOs
        {
            get
            {
                if (_APOs == null)
                {
                    _APOs = new ObservableCollection<IDTAPO>();
                    foreach (string name in GetValue("apos").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        IDTAPO apo = IDTAPO.Create(this, name);
                        if (apo != null)
                            _APOs.Add(apo);
                    }
                }
                return _APOs;
            }
        }

        /// <summary>
        /// The settings store of this endpoint; one is created per device on first access.
        /// </summary>
        public IStorageCtrl EpStorageCtrl
        {
            get
            {
                if (_EpStorageCtrl == null)
                    _EpStorageCtrl = new _StorageCtrl() as IStorageCtrl;
                return _EpStorageCtrl;
            }
        }

        /// <summary>
        /// Input monitoring of a capture device; null for a render device.
        /// </summary>
        public ZALNORIAInputMonitor InputMonitor
        {
            get
            {
                if (_InputMonitor == null && !IsRenderDevice)
                    _InputMonitor = new ZALNORIAInputMonitor(this);
                return _InputMonitor;
            }
        }
    }

    /// <summary>
    /// The speaker configuration the driver runs on an endpoint; SelectedConfig is the index of
    /// the port-map schema in use.
    /// </summary>
    public class ZALNORIASpeakerConfig
    {
        private ZALNORIADevice _Device;

        internal ZALNORIASpeakerConfig(ZALNORIADevice device)
        {
            _Device = device;
        }

        public int SelectedConfig
        {
            get
            {
                int value;
                return int.TryParse(_Device.GetValue("speakerConfig"), out value) ? value : 0;
            }
        }
    }
}
