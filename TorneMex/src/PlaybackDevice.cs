namespace TorneMex
{
    /// <summary>
    /// A render device offered as an input monitor target: its name and driver handle, where
    /// handle 0 stands for the default playback device.
    /// </summary>
    class PlaybackDevice
    {
        public PlaybackDevice(string deviceName, int deviceHandle)
        {
            DeviceName = deviceName;
            DeviceHandle = deviceHandle;
        }

        public string DeviceName { get; private set; }

        public int DeviceHandle { get; private set; }
    }
}
