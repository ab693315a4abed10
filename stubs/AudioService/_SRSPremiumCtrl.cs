// Stand-in for the SRS premium sound object (ISRSPremiumCtrl), which this machine lacks. It keeps
// the speaker type of each registry path (one per endpoint) for the life of the process. Slots
// that nothing calls return E_NOTIMPL.
using System;
using System.Collections.Generic;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _SRSPremiumCtrl : ISRSPremiumCtrl
    {
        private static readonly Dictionary<string, uint> speakerTypes = new Dictionary<string, uint>();

        private string registryPath = "";

        int ISRSPremiumCtrl.get_SpeakerType(out uint nSpeakerType)
        {
            lock (speakerTypes)
            {
                if (!speakerTypes.TryGetValue(registryPath, out nSpeakerType))
                    nSpeakerType = (uint)SRSPremiumSoundSpeakerType.kSRSPS_Internal;
            }
            return Hardware.S_OK;
        }

        int ISRSPremiumCtrl.put_SpeakerType(uint nSpeakerType)
        {
            if (nSpeakerType >= (uint)SRSPremiumSoundSpeakerType.kSRSPS_NumSpeakerTypes)
                return unchecked((int)0x80070057); // E_INVALIDARG
            lock (speakerTypes)
                speakerTypes[registryPath] = nSpeakerType;
            return Hardware.S_OK;
        }

        int ISRSPremiumCtrl.put_RegistryPath(string strRegistryPath)
        {
            registryPath = strRegistryPath ?? "";
            return Hardware.S_OK;
        }

        int ISRSPremiumCtrl.get_RegistryPath(out string strRegistryPath) { strRegistryPath = null; return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.GetTypeInfoCount() { return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.GetTypeInfo() { return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.GetIDsOfNames() { return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.Invoke() { return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.get_PremiumSound(out ISRSPremiumSound iPremiumSound) { iPremiumSound = null; return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.get_InstalledDevices(out object obDevices) { obDevices = null; return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.get_SRSVoice(out ISRSPremiumVoice iSRSVoice) { iSRSVoice = null; return Hardware.E_NOTIMPL; }
        int ISRSPremiumCtrl.get_EndpointId(string strDevName, out string strEndpointID) { strEndpointID = null; return Hardware.E_NOTIMPL; }
    }
}
