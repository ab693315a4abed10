namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The audio service's settings store. A value is addressed by its scope, the application,
    /// a group (empty for the application's own values) and a key. Every member returns its
    /// HRESULT, 0 when the value was read or written.
    /// </summary>
    [Guid("6A8E5D2C-3F0B-4E5A-9C71-2B4D8E0F1A37")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorageCtrl {

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetStorageInteger(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out uint value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetStorageString(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out string value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetStorageBinary(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out object value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetStorageInteger(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, uint value);
    }
}
