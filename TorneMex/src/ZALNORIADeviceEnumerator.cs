using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// The driver's endpoints, split into render and capture lists in the driver's order, and the
    /// parts of the panel that reach across devices. Changes the driver reports (a jack plugged
    /// in, a new default device) are passed on from the thread that created the enumerator, when
    /// it has a synchronization context.
    /// </summary>
    public class ZALNORIADeviceEnumerator : INotifyPropertyChanged
    {
        private const uint ENDPOINT_NOTIFY_ALL = 0xFFFFFFFF;

        private IDeviceEnum _DeviceEnum;
        private IMixerCtrl2 _MixerCtrl;
        private IStorageCtrl _Storage;
        private ObservableCollection<ZALNORIADevice> _RenderDevices = new ObservableCollection<ZALNORIADevice>();
        private ObservableCollection<ZALNORIADevice> _CaptureDevices = new ObservableCollection<ZALNORIADevice>();
        private ObservableCollection<ZALNORIAPort> _Ports;
        private ZALNORIACommonParts _CommonParts;
        private ZALNORIAPowerMgr _PowerMgr;
        private ZALNORIAAdvSettings _AdvSettings;
        private ZALNORIAPortMap _PortMap;
        private AutoResetEvent _DriverEvent = new AutoResetEvent(false);
        private SynchronizationContext _SyncContext;
        private object _ChangeLock = new object();

        public event PropertyChangedEventHandler PropertyChanged;

        public ZALNORIADeviceEnumerator()
        {
            // Throws when the audio service is not there; ObjectProvider then retries later.
            _DeviceEnum = new _DeviceEnum() as IDeviceEnum;
            _MixerCtrl = new _MixerCtrl() as IMixerCtrl2;
            _Storage = new _StorageCtrl() as IStorageCtrl;

            object handles;
            _DeviceEnum.GetDeviceHandles(out handles);
            foreach (int handle in (int[])handles)
            {
                ZALNORIADevice device = new ZALNORIADevice(this, _DeviceEnum, handle);
                if (device.IsRenderDevice)
                    _RenderDevices.Add(device);
                else
                    _CaptureDevices.Add(device);
            }

            _SyncContext = SynchronizationContext.Current;
            _MixerCtrl.RegisterEndpointNotificationCallbackEvent(_DriverEvent.SafeWaitHandle.DangerousGetHandle(), ENDPOINT_NOTIFY_ALL);
            Thread watcher = new Thread(WatchDriver);
            watcher.IsBackground = true;
            watcher.Start();
        }

        /// <summary>
        /// Waits for the driver's notifications for the life of the process.
        /// </summary>
        private void WatchDriver()
        {
            while (_DriverEvent.WaitOne())
            {
                if (_SyncContext != null)
                    _SyncContext.Post(delegate { OnDriverChange(); }, null);
                else
                    OnDriverChange();
            }
        }

        /// <summary>
        /// Reads back what the driver may have changed and tells the listeners of what did.
        /// </summary>
        internal void OnDriverChange()
        {
            lock (_ChangeLock)
            {
                foreach (ZALNORIAPort port in Ports)
                    port.CheckJackSense();
                if (_CommonParts != null)
                    _CommonParts.CheckDefaultDevices();
                if (_PortMap != null)
                    _PortMap.CheckSelectedConfig();
                // The master values are those of the default devices, which may have changed.
                foreach (string propertyName in new[] { "MasterRendVolLevel", "MasterCapVolLevel", "MasterRenderMute", "MasterCapMute" })
                    RaisePropertyChanged(propertyName);
            }
        }

        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        internal IStorageCtrl Storage
        {
            get { return _Storage; }
        }

        /// <summary>
        /// A stored number, or defaultValue when nothing is stored under the key.
        /// </summary>
        internal uint ReadSetting(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, uint defaultValue)
        {
            uint value;
            return _Storage.GetStorageInteger(settings, app, group, key, out value) == 0 ? value : defaultValue;
        }

        /// <summary>
        /// An OEM configuration flag of the panel: a feature is available unless the OEM stored 0
        /// for it.
        /// </summary>
        internal bool IsAvailable(string key)
        {
            return ReadSetting(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, "", key, 1) != 0;
        }

        internal IDeviceEnum DeviceEnum
        {
            get { return _DeviceEnum; }
        }

        public ObservableCollection<ZALNORIADevice> RenderDevices
        {
            get { return _RenderDevices; }
        }

        public ObservableCollection<ZALNORIADevice> CaptureDevices
        {
            get { return _CaptureDevices; }
        }

        /// <summary>
        /// A copy of the render list, so a walk over it is not broken when the list changes.
        /// </summary>
        public ReadOnlyCollection<ZALNORIADevice> RenderDevicesMirror
        {
            get { return new ReadOnlyCollection<ZALNORIADevice>(_RenderDevices.ToList()); }
        }

        /// <summary>
        /// The ports of every endpoint, render ones first.
        /// </summary>
        public ObservableCollection<ZALNORIAPort> Ports
        {
            get
            {
                if (_Ports == null)
                    _Ports = new ObservableCollection<ZALNORIAPort>(_RenderDevices.Concat(_CaptureDevices).SelectMany(d => d.PortList));
                return _Ports;
            }
        }

        public ZALNORIACommonParts CommonParts
        {
            get
            {
                if (_CommonParts == null)
                    _CommonParts = new ZALNORIACommonParts(this);
                return _CommonParts;
            }
        }

        public ZALNORIAPowerMgr PowerMgr
        {
            get
            {
                if (_PowerMgr == null)
                    _PowerMgr = new ZALNORIAPowerMgr(this);
                return _PowerMgr;
            }
        }

        public ZALNORIAAdvSettings AdvSettings
        {
            get
            {
                if (_AdvSettings == null)
                    _AdvSettings = new ZALNORIAAdvSettings(this);
                return _AdvSettings;
            }
        }

        public ZALNORIAPortMap portMap
        {
            get
            {
                if (_PortMap == null)
                    _PortMap = new ZALNORIAPortMap(this);
                return _PortMap;
            }
        }

        /// <summary>
        /// The default endpoint of a list, or its first one when none is default.
        /// </summary>
        internal ZALNORIADevice DefaultDevice(ObservableCollection<ZALNORIADevice> devices)
        {
            return devices.FirstOrDefault(d => d.IsDefault) ?? devices.FirstOrDefault();
        }

        private float GetVolume(ObservableCollection<ZALNORIADevice> devices)
        {
            float level = 0;
            ZALNORIADevice device = DefaultDevice(devices);
            if (device != null)
                _MixerCtrl.GetMasterVolumeLevel(device.DeviceHandle, out level);
            return level;
        }

        private void SetVolume(ObservableCollection<ZALNORIADevice> devices, float level, string propertyName)
        {
            ZALNORIADevice device = DefaultDevice(devices);
            if (device == null)
                return;
            _MixerCtrl.SetMasterVolumeLevel(device.DeviceHandle, level);
            RaisePropertyChanged(propertyName);
        }

        private bool GetMute(ObservableCollection<ZALNORIADevice> devices)
        {
            int mute = 0;
            ZALNORIADevice device = DefaultDevice(devices);
            if (device != null)
                _MixerCtrl.GetMute(device.DeviceHandle, out mute);
            return mute != 0;
        }

        private void SetMute(ObservableCollection<ZALNORIADevice> devices, bool mute, string propertyName)
        {
            ZALNORIADevice device = DefaultDevice(devices);
            if (device == null)
                return;
            _MixerCtrl.SetMute(device.DeviceHandle, mute ? 1 : 0);
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Master volume of the default render device, 0 to 1.
        /// </summary>
        public float MasterRendVolLevel
        {
            get { return GetVolume(_RenderDevices); }
            set { SetVolume(_RenderDevices, value, "MasterRendVolLevel"); }
        }

        /// <summary>
        /// Master volume of the default capture device, 0 to 1.
        /// </summary>
        public float MasterCapVolLevel
        {
            get { return GetVolume(_CaptureDevices); }
            set { SetVolume(_CaptureDevices, value, "MasterCapVolLevel"); }
        }

        public bool MasterRenderMute
        {
            get { return GetMute(_RenderDevices); }
            set { SetMute(_RenderDevices, value, "MasterRenderMute"); }
        }

        public bool MasterCapMute
        {
            get { return GetMute(_CaptureDevices); }
            set { SetMute(_CaptureDevices, value, "MasterCapMute"); }
        }
    }
}
