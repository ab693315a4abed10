using System;
using System.Collections.ObjectModel;
using System.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// What the panel reaches across devices: the effect of each kind that the pages show (the
    /// one of the default device when it has it), endpoint visibility and default devices, and
    /// the reset of every setting.
    /// </summary>
    public class ZALNORIACommonParts
    {
        private const uint MODE_DIRECT_ACCESS = 0x01;
        private const int RenderDev = 1;
        private const int CaptureDev = 2;

        private ZALNORIADeviceEnumerator _Portal;
        private IEndpointPropertyCtrl _EndpointCtrl;
        private IDTAPOSonicFocus _SFFun;
        private IDTAPOAndrea _AndreaFun;
        private IDTAPOSpeex _SpeexFun;
        private int _DefaultRender;
        private int _DefaultCapture;

        /// <summary>
        /// Raised when the default render or capture device changes.
        /// </summary>
        public event EventHandler DefaultDeviceChanged;

        internal ZALNORIACommonParts(ZALNORIADeviceEnumerator portal)
        {
            _Portal = portal;
            _EndpointCtrl = new _EndpointPropertyCtrl() as IEndpointPropertyCtrl;
            _DefaultRender = DefaultHandle(_Portal.RenderDevices);
            _DefaultCapture = DefaultHandle(_Portal.CaptureDevices);
        }

        private int DefaultHandle(ObservableCollection<ZALNORIADevice> devices)
        {
            ZALNORIADevice device = _Portal.DefaultDevice(devices);
            return device == null ? 0 : device.DeviceHandle;
        }

        internal void CheckDefaultDevices()
        {
            int render = DefaultHandle(_Portal.RenderDevices);
            int capture = DefaultHandle(_Portal.CaptureDevices);
            if (render == _DefaultRender && capture == _DefaultCapture)
                return;
            _DefaultRender = render;
            _DefaultCapture = capture;
            EventHandler handler = DefaultDeviceChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The first effect of that kind, looked for on the default device first, then on the
        /// others of the list in order; null when no device has it.
        /// </summary>
        private T FindAPO<T>(ObservableCollection<ZALNORIADevice> devices) where T : IDTAPO
        {
            ZALNORIADevice defaultDevice = _Portal.DefaultDevice(devices);
            return devices.OrderBy(d => d == defaultDevice ? 0 : 1).SelectMany(d => d.APOs).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Setting it to null makes the next read look it up again.
        /// </summary>
        public IDTAPOSonicFocus SFFun
        {
            get
            {
                if (_SFFun == null)
                    _SFFun = FindAPO<IDTAPOSonicFocus>(_Portal.RenderDevices);
                return _SFFun;
            }
            set { _SFFun = value; }
        }

        public IDTAPOAndrea andreaFun
        {
            get
            {
                if (_AndreaFun == null)
                    _AndreaFun = FindAPO<IDTAPOAndrea>(_Portal.CaptureDevices);
                return _AndreaFun;
            }
            set { _AndreaFun = value; }
        }

        public IDTAPOSpeex speexFun
        {
            get
            {
                if (_SpeexFun == null)
                    _SpeexFun = FindAPO<IDTAPOSpeex>(_Portal.CaptureDevices);
                return _SpeexFun;
            }
            set { _SpeexFun = value; }
        }

        public IDTAPOMaxxAudio WavesFun
        {
            get { return FindAPO<IDTAPOMaxxAudio>(_Portal.RenderDevices); }
        }

        public IDTAPOSRS SRSFun
        {
            get { return FindAPO<IDTAPOSRS>(_Portal.RenderDevices); }
        }

        public APOHwPreset APOHWPreset
        {
            get { return FindAPO<APOHwPreset>(_Portal.RenderDevices); }
        }

        /// <summary>
        /// The render endpoint whose ports carry the HDA association asso.
        /// </summary>
        private ZALNORIADevice DeviceOfAssociation(uint asso)
        {
            return _Portal.RenderDevices.FirstOrDefault(d => d.PortList.Any(p => p.Association == asso));
        }

        /// <summary>
        /// COMMHP_DISVISIBLE when the endpoint of association asso is shown, else COMMHP_HIDEBTN.
        /// </summary>
        public int GetVisible(uint asso)
        {
            ZALNORIADevice device = DeviceOfAssociation(asso);
            return (device != null && device.DeviceVisibility) ? COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE : COMMHP.IDTCOMMHP.COMMHP_HIDEBTN;
        }

        public void SetVisible(uint asso, bool show)
        {
            ZALNORIADevice device = DeviceOfAssociation(asso);
            if (device == null)
                return;
            _EndpointCtrl.SetEndpointVisibility(device.DeviceHandle, MODE_DIRECT_ACCESS, show ? 1u : 0u);
            device.RaisePropertyChanged("DeviceVisibility");
        }

        /// <summary>
        /// Hides the device, or shows it (eDFVisDefaultShow: and makes it the default device for
        /// every role).
        /// </summary>
        public void SetVisibleByHandle(int handle, uint visible)
        {
            ZALNORIADevice device = _Portal.RenderDevices.Concat(_Portal.CaptureDevices).FirstOrDefault(d => d.DeviceHandle == handle);
            if (device == null)
                return;
            _EndpointCtrl.SetEndpointVisibility(handle, MODE_DIRECT_ACCESS, visible == (uint)eDeviceFormVisible.eDFVisHide ? 0u : 1u);
            device.RaisePropertyChanged("DeviceVisibility");
            if (visible == (uint)eDeviceFormVisible.eDFVisDefaultShow)
            {
                _EndpointCtrl.SetDefaultDevice(handle, EIDTRole.eConsole);
                _EndpointCtrl.SetDefaultDevice(handle, EIDTRole.eMultimedia);
                _EndpointCtrl.SetDefaultDevice(handle, EIDTRole.eCommunications);
            }
            _Portal.OnDriverChange();
        }

        /// <summary>
        /// Clears the default device choice of every render (1) or capture (2) device.
        /// </summary>
        public void RemoveAllDefSettings(int devType)
        {
            ObservableCollection<ZALNORIADevice> devices = devType == RenderDev ? _Portal.RenderDevices : devType == CaptureDev ? _Portal.CaptureDevices : null;
            if (devices == null)
                return;
            foreach (ZALNORIADevice device in devices)
            {
                object none = 0;
                _EndpointCtrl.SetPropKey(device.DeviceHandle, ZALNORIA_EEndpointProperty.ZALNORIA_eEP, MODE_DIRECT_ACCESS, "default", ref none);
            }
            _Portal.OnDriverChange();
        }

        /// <summary>
        /// Puts every effect of every device, the power saving and the advanced settings back to
        /// their defaults.
        /// </summary>
        public void RestoreAll()
        {
            foreach (ZALNORIADevice device in _Portal.RenderDevices.Concat(_Portal.CaptureDevices))
            {
                foreach (IDTAPO apo in device.APOs)
                    apo.Restore();
            }
            _Portal.PowerMgr.Restore();
            _Portal.AdvSettings.Restore();
        }
    }
}
