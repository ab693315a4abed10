// Stand-in for the audio service's mixer object (IMixerCtrl2), which this machine lacks. It keeps
// each endpoint's master volume (0 to 1) and mute as the volume and mute attributes of the
// endpoint in the hardware description, and sets the events registered with
// RegisterEndpointNotificationCallbackEvent when the driver's state changes. Slots that nothing
// calls return E_NOTIMPL.
using System;
using System.Globalization;
using System.Xml.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _MixerCtrl : IMixerCtrl2
    {
        private static float Read(int hDevice, string name, float defaultValue)
        {
            XElement endpoint = Hardware.Endpoint(hDevice);
            XAttribute attribute = endpoint == null ? null : endpoint.Attribute(name);
            return attribute == null ? defaultValue : float.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        private static int Write(int hDevice, string name, float value)
        {
            XElement endpoint = Hardware.Endpoint(hDevice);
            if (endpoint == null)
                return Hardware.E_NOTFOUND;
            endpoint.SetAttributeValue(name, value.ToString(CultureInfo.InvariantCulture));
            return Hardware.S_OK;
        }

        int IMixerCtrl2.GetMasterVolumeLevel(int hDevice, out float pNormLevel)
        {
            pNormLevel = Read(hDevice, "volume", 1.0f);
            return Hardware.Endpoint(hDevice) == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int IMixerCtrl2.SetMasterVolumeLevel(int hDevice, float normLevel)
        {
            if (normLevel < 0.0f || normLevel > 1.0f)
                return unchecked((int)0x80070057); // E_INVALIDARG
            return Write(hDevice, "volume", normLevel);
        }

        int IMixerCtrl2.GetMute(int hDevice, out int pMute)
        {
            pMute = (int)Read(hDevice, "mute", 0);
            return Hardware.Endpoint(hDevice) == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int IMixerCtrl2.SetMute(int hDevice, int bMute)
        {
            return Write(hDevice, "mute", bMute != 0 ? 1 : 0);
        }

        int IMixerCtrl2.RegisterEndpointNotificationCallbackEvent(IntPtr hEvent, uint eventFlags)
        {
            Hardware.AddNotifyEvent(hEvent);
            return Hardware.S_OK;
        }

        int IMixerCtrl2.UnregisterEndpointNotificationCallbackEvent(IntPtr hEvent, uint eventFlags) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetRecordingDevice(int hDevice, int PortNID) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetRecordingDevice(int hDevice, out uint PortNID) { PortNID = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetGain(int hDevice, STMIX_CHANNEL channelID, out float pVal) { pVal = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetGain(int hDevice, STMIX_CHANNEL channelID, float Val) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetInputSource(int hDevice) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetInputSource(out int pDevice) { pDevice = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetMicrophoneBoost(int hDevice, out bool pBoost) { pBoost = false; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetMicrophoneBoost(int hDevice, bool bBoost) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetMixerMute(int renderHandle, int captureHandle, bool mute) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetMixerMute(int renderHandle, int captureHandle, out bool isMuted) { isMuted = false; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.RegisterControlChangeNotify(int hDevice, IntPtr hWnd) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.UnregisterControlChangeNotify(int hDevice, IntPtr hWnd) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.RegisterEndpointNotificationCallback(IntPtr hWnd, uint eventFlags) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.UnregisterEndpointNotificationCallback(IntPtr hWnd, uint eventFlags) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.RegisterEvent(int hDevice, IntPtr hWnd, uint eventFlags) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.UnregisterEvent(int hDevice, IntPtr hWnd, uint eventFlags) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetEndpointChannelCount(int hDevice, out uint pnChannelCount) { pnChannelCount = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetEndpointVolumeRange(int hDevice, out float pfLevelMinDB, out float pfLevelMaxDB, out float pfVolumeIncrementDB) { pfLevelMinDB = pfLevelMaxDB = pfVolumeIncrementDB = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.QueryHardwareSupport(int hDevice, out uint pdwHardwareSupportMask) { pdwHardwareSupportMask = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetEndpointVolumeStepInfo(int hDevice, out uint pCurrentStep, out uint pTotalSteps) { pCurrentStep = pTotalSteps = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.EndpointVolumeStepDown(int hDevice, out object pGuidEventContext) { pGuidEventContext = null; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.EndpointVolumeStepUp(int hDevice, out object pGuidEventContext) { pGuidEventContext = null; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetMicrophoneBoostDB(int hDevice, out float fBoostLevelDB) { fBoostLevelDB = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetMicrophoneBoostDB(int hDevice, float fBoostLevelDB) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetBoostLevels(int hDevice, out object boostLevelsDB) { boostLevelsDB = null; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetChannelVolumeLevel(int hDevice, STMIX_CHANNEL channelID, out float pNormLevel) { pNormLevel = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetChannelVolumeLevelDB(int hDevice, STMIX_CHANNEL channelID, out float pLevelDB) { pLevelDB = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetChannelVolumeLevels(int hDevice, uint channelMask, out object pNormLevels) { pNormLevels = null; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetChannelVolumeLevelsDB(int hDevice, uint channelMask, out object pLevelsDB) { pLevelsDB = null; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetChannelVolumeLevel(int hDevice, STMIX_CHANNEL channelID, float normLevel) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetChannelVolumeLevelDB(int hDevice, STMIX_CHANNEL channelID, float levelDB) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetChannelVolumeLevels(int hDevice, uint channelMask, float normLevel) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetChannelVolumeLevelsDB(int hDevice, uint channelMask, float levelDB) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.GetMasterVolumeLevelDB(int hDevice, out float pLevelDB) { pLevelDB = 0; return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.SetMasterVolumeLevelDB(int hDevice, float levelDB) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.RegisterControlChangeNotifyEvent(int hDevice, IntPtr hEvent) { return Hardware.E_NOTIMPL; }
        int IMixerCtrl2.UnregisterControlChangeNotifyEvent(int hDevice, IntPtr hEvent) { return Hardware.E_NOTIMPL; }
    }
}
