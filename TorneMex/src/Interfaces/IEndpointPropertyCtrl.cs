/*
 * Declares an IUnknown-based COM interface that reads and writes endpoint properties and sets the
 * default device and endpoint visibility, keyed by an integer device handle.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("B706FF6D-4EE0-450B-9276-53C7D50A491D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEndpointPropertyCtrl {
        
        int SetDefaultDevice(int hDevice, EIDTRole role);
        
        int SetVendorHdmiAsDefaultDevice();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropKey(int hDevice, ZALNORIA_EEndpointProperty propType, uint modeFlags, string valueName, out object valueData);
        
        int SetPropKey(int hDevice, ZALNORIA_EEndpointProperty propType, uint modeFlags, string valueName, ref object valueData);
        
        int SetEndpointVisibility(int hDevice, uint modeFlags, uint enableEndpoint);
    }
}
