// Stand-in for the audio service's speaker node object (ISpkrNode2), which this machine lacks.
// Nothing in the panel calls its members, so each one only answers E_NOTIMPL.
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _SpkrNode2 : ISpkrNode2
    {
        int ISpkrNode2.GetBypass(int hDevice, uint modeFlags, out int pbVal) { pbVal = 0; return Hardware.E_NOTIMPL; }
        int ISpkrNode2.SetBypass(int hDevice, uint modeFlags, int bVal) { return Hardware.E_NOTIMPL; }
        int ISpkrNode2.Init(int hDevice, uint modeFlags, short idEffect) { return Hardware.E_NOTIMPL; }
        int ISpkrNode2.SetNoiseControls(int hDevice, uint modeFlags, uint lFlags, int Enable) { return Hardware.E_NOTIMPL; }
        int ISpkrNode2.SetDelayControls(int hDevice, uint modeFlags, int nTimeMS, int channel, int Enable) { return Hardware.E_NOTIMPL; }
        int ISpkrNode2.SetTrimControls(int hDevice, uint modeFlags, int nGainDB, int channel, int Enable) { return Hardware.E_NOTIMPL; }
        int ISpkrNode2.GetNoiseControls(int hDevice, uint modeFlags, int channel, out int NoiseOn, out int Enable) { NoiseOn = Enable = 0; return Hardware.E_NOTIMPL; }
        int ISpkrNode2.GetDelayControls(int hDevice, uint modeFlags, int channel, out int nTimeMS, out int Enable) { nTimeMS = Enable = 0; return Hardware.E_NOTIMPL; }
        int ISpkrNode2.GetTrimControls(int hDevice, uint modeFlags, int channel, out int nGainDB, out int Enable) { nGainDB = Enable = 0; return Hardware.E_NOTIMPL; }
        int ISpkrNode2.InitByRole(int hDevice, uint modeFlags, SkpiRole role) { return Hardware.E_NOTIMPL; }
    }
}
