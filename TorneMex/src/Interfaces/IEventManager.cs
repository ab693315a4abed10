/*
 * Declares an IUnknown-based COM interface for registering a window for events and toggling output
 * and Dolby support flags through uint values. None of its methods is PreserveSig, so the runtime
 * throws on a failing HRESULT and treats each declared int return as a trailing out parameter.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.InteropServices;



    [Guid("B35FE0E2-E83C-4E84-BC63-7E3D3ACE2F0E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEventManager {

        /// <summary>
        /// The I4 marshaling applies to that converted return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int RegisterWindow(IntPtr hWnd);
        
        int UnRegisterWindow(IntPtr hWnd);
        
        int FilterEvents(IntPtr hWnd, uint filtermask);
        
        int ForceSpeakerConfiguration(uint flag);
        
        int HdmiEnable(uint flag);
        
        int SpdifEnable(uint flag);
        
        int SetDolbyHPsupport(uint flag);
        
        int GetDolbyHPsupport(out uint flag);
        
        int SetDolbySPKsupport(uint flag);
        
        int GetDolbySPKsupport(out uint flag);
        
        int SetDolbyDLsupport(uint flag);
        
        int GetDolbyDLsupport(out uint flag);
        
        int SetPortVerified(uint portid, uint flag);
        
        int GetPortVerified(uint portid, out uint flag);
        
        int MutePin(uint pinid, uint flag);
        
        int ExecExpressions(uint exprset);
    }
}
