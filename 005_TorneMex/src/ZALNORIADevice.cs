using System;
using System.ComponentModel;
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

        public event PropertyChangedEventHandler PropertyChanged;

        internal ZALNORIADevice(ZALNORIADeviceEnumerator portal, IDeviceEnum deviceEnum, int deviceHandle)
        {
            this.DEPortal = portal;
            this._DeviceEnum = deviceEnum;
            this.DeviceHandle = deviceHandle;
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

        public bool IsRenderDevice
        {
            get { return GetValue("flow") == "render"; }
        }

        public bool DeviceVisibility
        {
            get { return GetFlag("visible"); }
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
}
