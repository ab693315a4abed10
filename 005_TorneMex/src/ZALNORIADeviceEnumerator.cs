using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// The driver's endpoints, split into render and capture lists in the driver's order, and the
    /// parts of the panel that reach across devices.
    /// </summary>
    public class ZALNORIADeviceEnumerator : INotifyPropertyChanged
    {
        private IDeviceEnum _DeviceEnum;
        private ObservableCollection<ZALNORIADevice> _RenderDevices = new ObservableCollection<ZALNORIADevice>();
        private ObservableCollection<ZALNORIADevice> _CaptureDevices = new ObservableCollection<ZALNORIADevice>();

        public event PropertyChangedEventHandler PropertyChanged;

        public ZALNORIADeviceEnumerator()
        {
            // Throws when the audio service is not there; ObjectProvider then retries later.
            _DeviceEnum = new _DeviceEnum() as IDeviceEnum;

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
        }

        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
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
    }
}
