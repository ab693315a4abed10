/*
 * Declares an IUnknown-based COM interface for mute LED control, driver event registration, jack
 * and pin-configuration queries and applying a hardware preset. Every method is PreserveSig, so
 * each returns its HRESULT directly.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;



    [Guid("45C6F205-B061-4D2D-960C-665C7269B596")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IHWPresetCtrls {
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MuteLED(int bMute);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RegisterDriverEvent(IntPtr pEventHandle, uint mode);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int UnregisterDriverEvent(IntPtr pEventHandle);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetRenderJackStatus([Out()] out byte pStatus);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPinConfig(out ulong ulPinConfigHP, [MarshalAs(UnmanagedType.U8)] out ulong ulPinConfigSpeaker);
        
        /// <summary>
        /// The preset name's length travels as a separate byte next to the string, which marshals
        /// as a BSTR by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ApplyHWPreset(ulong ulPinDefaultConfig, byte PresetNameLength, string presetName);
    }
}
