// Stand-in for the audio service's input monitor object (IInputMonitor), which this machine
// lacks. It keeps, for the life of the process, the connection state of each render/capture pair
// and application, and for each capture device the Win7 enable, render device and pause on
// battery. A device supports monitoring when its endpoint in the hardware description has
// inputMonitor="1". Slots that nothing calls return E_NOTIMPL.
using System;
using System.Collections.Generic;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _InputMonitor : IInputMonitor
    {
        private static readonly Dictionary<string, int> connections = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> win7Values = new Dictionary<string, int>();

        private static int Read(Dictionary<string, int> values, string key)
        {
            lock (values)
            {
                int value;
                return values.TryGetValue(key, out value) ? value : 0;
            }
        }

        private static int Write(Dictionary<string, int> values, string key, int value)
        {
            lock (values)
            {
                values[key] = value;
            }
            return Hardware.S_OK;
        }

        int IInputMonitor.SetConnectionState(int renderDev, int captureDev, ZALNORIAInputMonitorApp eApp, int bEnable)
        {
            return Write(connections, renderDev + "," + captureDev + "," + eApp, bEnable != 0 ? 1 : 0);
        }

        int IInputMonitor.GetConnectionState(int renderDev, int captureDev, ZALNORIAInputMonitorApp eApp, out int bEnabled)
        {
            bEnabled = Read(connections, renderDev + "," + captureDev + "," + eApp);
            return Hardware.S_OK;
        }

        int IInputMonitor.IsSupportedDevice(int Dev, out int IsSupported)
        {
            IsSupported = Hardware.Flag(Hardware.Endpoint(Dev), "inputMonitor") ? 1 : 0;
            return Hardware.Endpoint(Dev) == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int IInputMonitor.Win7SetEnable(int captureDev, int bEnable)
        {
            return Write(win7Values, "Enable" + captureDev, bEnable);
        }

        int IInputMonitor.Win7GetEnable(int captureDev, out int bEnable)
        {
            bEnable = Read(win7Values, "Enable" + captureDev);
            return Hardware.S_OK;
        }

        int IInputMonitor.Win7SetRenderDevice(int captureDev, int renderDev)
        {
            return Write(win7Values, "RenderDevice" + captureDev, renderDev);
        }

        int IInputMonitor.Win7GetRenderDevice(int captureDev, out int renderDev)
        {
            renderDev = Read(win7Values, "RenderDevice" + captureDev);
            return Hardware.S_OK;
        }

        int IInputMonitor.Win7SetPauseOnBattery(int captureDev, int bEnable)
        {
            return Write(win7Values, "PauseOnBattery" + captureDev, bEnable);
        }

        int IInputMonitor.Win7GetPauseOnBattery(int captureDev, out int bEnable)
        {
            bEnable = Read(win7Values, "PauseOnBattery" + captureDev);
            return Hardware.S_OK;
        }

        int IInputMonitor.GetRecordingDevices() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.SetConnectionVolume() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.GetConnectionVolume() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadRestart() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadSetConnectionVolume() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadSetConnectionState() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.GetThreadInfo() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadGetThreadInfo() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadGetConnectionState() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadGetConnectionVolume() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadSvEvent() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.GetSelectedCapture() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadGetSelectedCapture() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.RegisterWindow() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.UnregisterWindow() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadRegisterWindow() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadUnregisterWindow() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadSetEventCallback() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.SaveConnectionInfo() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadSaveConnectionInfo() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.IsAvailableDevice() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadIsAvailableDevice() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadIsSupportedDevice() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.SetVocalEffect() { return Hardware.E_NOTIMPL; }
        int IInputMonitor.ThreadSetVocalEffect() { return Hardware.E_NOTIMPL; }
    }
}
