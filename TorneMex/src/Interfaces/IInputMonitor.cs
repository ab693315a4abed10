/*
 * Declares an IUnknown-based COM interface for monitoring a capture device through a render
 * device, with connection state kept per app enum value, plus a Win7 group of per-capture-device
 * getters and setters. Vtable slots follow declaration order, so each parameterless declaration
 * still counts toward the slot of every later method; removing or reordering one shifts
 * IsSupportedDevice and the Win7 methods.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;



    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E0AC6318-EBB0-41C7-BD4A-8E1064772F35")]
    internal interface IInputMonitor {
        
        int GetRecordingDevices();
        
        /// <summary>
        /// Without PreserveSig, a failing HRESULT becomes an exception and the int return is read
        /// as an extra out value; GetConnectionState below instead returns the HRESULT itself.
        /// </summary>
        int SetConnectionState(int renderDev, int captureDev, ZALNORIAInputMonitorApp eApp, int bEnable);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetConnectionState([MarshalAs(UnmanagedType.I4)] int renderDev, [MarshalAs(UnmanagedType.I4)] int captureDev, ZALNORIAInputMonitorApp eApp, [MarshalAs(UnmanagedType.I4)] out int bEnabled);
        
        int SetConnectionVolume();
        
        int GetConnectionVolume();
        
        int ThreadRestart();
        
        int ThreadSetConnectionVolume();
        
        int ThreadSetConnectionState();
        
        int GetThreadInfo();
        
        int ThreadGetThreadInfo();
        
        int ThreadGetConnectionState();
        
        int ThreadGetConnectionVolume();
        
        int ThreadSvEvent();
        
        int GetSelectedCapture();
        
        int ThreadGetSelectedCapture();
        
        int RegisterWindow();
        
        int UnregisterWindow();
        
        int ThreadRegisterWindow();
        
        int ThreadUnregisterWindow();
        
        int ThreadSetEventCallback();
        
        int SaveConnectionInfo();
        
        int ThreadSaveConnectionInfo();
        
        int IsAvailableDevice();
        
        int ThreadIsAvailableDevice();
        
        /// <summary>
        /// Flags such as IsSupported and bEnable are plain ints rather than bool, so they cross as
        /// 4-byte values.
        /// </summary>
        int IsSupportedDevice(int Dev, out int IsSupported);
        
        int ThreadIsSupportedDevice();
        
        int SetVocalEffect();
        
        int ThreadSetVocalEffect();
        
        int Win7SetEnable(int captureDev, int bEnable);
        
        int Win7GetEnable(int captureDev, out int bEnable);
        
        int Win7SetRenderDevice(int captureDev, int renderDev);
        
        int Win7GetRenderDevice(int captureDev, out int renderDev);
        
        int Win7SetPauseOnBattery(int captureDev, int bEnable);
        
        int Win7GetPauseOnBattery(int captureDev, out int bEnable);
    }
}
