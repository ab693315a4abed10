/*
 * Reads the endpoint's current volume step and its total step count once, in the constructor,
 * through GetVolumeStepInfo; a failing HRESULT becomes an exception, and both values stay a
 * snapshot afterwards.
 */
using System.Runtime.InteropServices;
using TorneMex.CoreAudioApi.Interfaces;

namespace TorneMex.CoreAudioApi
{
    class AudioEndpointVolumeStepInformation
    {
        internal AudioEndpointVolumeStepInformation(IAudioEndpointVolume parent)
        {
            Marshal.ThrowExceptionForHR(parent.GetVolumeStepInfo(out _Step, out _StepCount));
        }

        private uint _Step;

        public uint Step
        {
            get
            {
                return _Step;
            }
        }

        private uint _StepCount;

        public uint StepCount
        {
            get
            {
                return _StepCount;
            }
        }
    }
}
