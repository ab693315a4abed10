/*
 * Declares an IUnknown-based COM mixer interface covering recording device selection, per-channel
 * gain, mute, microphone boost, endpoint volume and change notifications, keyed by an integer
 * device handle. Vtable slots follow declaration order, so methods cannot be reordered.
 * Notifications come in two forms: a window handle for RegisterControlChangeNotify and
 * RegisterEndpointNotificationCallback, and an event handle for their Event-suffixed counterparts.
 * Each is paired with an Unregister call that takes the same arguments.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;



    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B4766AEB-EEAE-4360-AA9C-0C159B7B7098")]
    internal interface IMixerCtrl2 {
        
        int SetRecordingDevice(int hDevice, int PortNID);
        
        int GetRecordingDevice(int hDevice, out uint PortNID);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetGain(int hDevice, STMIX_CHANNEL channelID, out float pVal);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetGain(int hDevice, STMIX_CHANNEL channelID, float Val);
        
        int GetMute(int hDevice, out int pMute);
        
        int SetMute(int hDevice, int bMute);
        
        int SetInputSource(int hDevice);
        
        int GetInputSource(out int pDevice);
        
        /// <summary>
        /// bool parameters in a COM interface marshal as VARIANT_BOOL by default, unlike the int
        /// mute flag of GetMute and SetMute.
        /// </summary>
        int GetMicrophoneBoost(int hDevice, out bool pBoost);
        
        int SetMicrophoneBoost(int hDevice, bool bBoost);
        
        int SetMixerMute(int renderHandle, int captureHandle, bool mute);
        
        int GetMixerMute(int renderHandle, int captureHandle, out bool isMuted);
        
        int RegisterControlChangeNotify(int hDevice, IntPtr hWnd);
        
        int UnregisterControlChangeNotify(int hDevice, IntPtr hWnd);
        
        int RegisterEndpointNotificationCallback(IntPtr hWnd, uint eventFlags);
        
        int UnregisterEndpointNotificationCallback(IntPtr hWnd, uint eventFlags);
        
        int RegisterEvent(int hDevice, IntPtr hWnd, uint eventFlags);
        
        int UnregisterEvent(int hDevice, IntPtr hWnd, uint eventFlags);
        
        int GetEndpointChannelCount(int hDevice, out uint pnChannelCount);
        
        int GetEndpointVolumeRange(int hDevice, out float pfLevelMinDB, out float pfLevelMaxDB, out float pfVolumeIncrementDB);
        
        int QueryHardwareSupport(int hDevice, out uint pdwHardwareSupportMask);
        
        int GetEndpointVolumeStepInfo(int hDevice, out uint pCurrentStep, out uint pTotalSteps);
        
        int EndpointVolumeStepDown(int hDevice, out object pGuidEventContext);
        
        int EndpointVolumeStepUp(int hDevice, out object pGuidEventContext);
        
        int GetMicrophoneBoostDB(int hDevice, out float fBoostLevelDB);
        
        int SetMicrophoneBoostDB(int hDevice, float fBoostLevelDB);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetBoostLevels(int hDevice, out object boostLevelsDB);
        
        int GetChannelVolumeLevel(int hDevice, STMIX_CHANNEL channelID, out float pNormLevel);
        
        int GetChannelVolumeLevelDB(int hDevice, STMIX_CHANNEL channelID, out float pLevelDB);
        
        /// <summary>
        /// The plural forms take a uint channelMask instead of one STMIX_CHANNEL, and the getters
        /// return their levels through an object-typed VARIANT.
        /// </summary>
        int GetChannelVolumeLevels(int hDevice, uint channelMask, out object pNormLevels);
        
        int GetChannelVolumeLevelsDB(int hDevice, uint channelMask, out object pLevelsDB);
        
        int SetChannelVolumeLevel(int hDevice, STMIX_CHANNEL channelID, float normLevel);
        
        int SetChannelVolumeLevelDB(int hDevice, STMIX_CHANNEL channelID, float levelDB);
        
        int SetChannelVolumeLevels(int hDevice, uint channelMask, float normLevel);
        
        int SetChannelVolumeLevelsDB(int hDevice, uint channelMask, float levelDB);
        
        /// <summary>
        /// Each level method comes in a normalized form and a DB form that take the same handle and
        /// channel arguments.
        /// </summary>
        int GetMasterVolumeLevel(int hDevice, out float pNormLevel);
        
        int GetMasterVolumeLevelDB(int hDevice, out float pLevelDB);
        
        int SetMasterVolumeLevel(int hDevice, float normLevel);
        
        int SetMasterVolumeLevelDB(int hDevice, float levelDB);
        
        int RegisterControlChangeNotifyEvent(int hDevice, IntPtr hEvent);
        
        int UnregisterControlChangeNotifyEvent(int hDevice, IntPtr hEvent);
        
        int RegisterEndpointNotificationCallbackEvent(IntPtr hEvent, uint eventFlags);
        
        int UnregisterEndpointNotificationCallbackEvent(IntPtr hEvent, uint eventFlags);
    }
}
