using System;
using NAudio.Wave;

namespace TorneMex
{
    /// <summary>
    /// The MaxxAudio effect of a render endpoint, through the MaxxAudio library: its output mode
    /// and its presets, factory and user, which WavesCustomPresetObj keeps. The presets apply to
    /// a fixed stream format, 48 kHz, 16-bit stereo.
    /// </summary>
    public class IDTAPOMaxxAudio : IDTAPO
    {
        private MaxxAudioAPI _MaxxAudio;
        private IntPtr _Wfx;

        internal IDTAPOMaxxAudio(ZALNORIADevice device, string name) : base(device, name)
        {
            _MaxxAudio = new MaxxAudioAPI();
            // The format lives as long as the effect; the library reads it on each call.
            _Wfx = WaveFormat.MarshalToPtr(new WaveFormat(48000, 16, 2));
            WavesCustomPresetObj = new WavesCustomPresetObj(_MaxxAudio);
            WavesCustomPresetObj.LoadAll(_Wfx, Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN));
        }

        public WavesCustomPresetObj WavesCustomPresetObj { get; private set; }

        /// <summary>
        /// The library's output mode (an eWavesOutputMode value). Setting it selects the preset
        /// stored for that mode and applies it.
        /// </summary>
        public int OutputMode
        {
            get
            {
                int outputMode, soundMode;
                _MaxxAudio.PresetGetActive(_Wfx, out outputMode, out soundMode);
                return outputMode;
            }
            set
            {
                WavesCustomPresetObj.OutputModeUpdated(value);
                ApplyCurrentPreset(value);
                RaisePropertyChanged("OutputMode");
            }
        }

        /// <summary>
        /// Makes the selected preset the library's active one: its sound mode (parameter slot 0)
        /// and, for a user preset, each of its other parameters.
        /// </summary>
        private void ApplyCurrentPreset(int outputMode)
        {
            WavesCustomPreset preset = WavesCustomPresetObj.GetCurrentPreset();
            if (preset.ocParameters.Count == 0)
            {
                _MaxxAudio.PresetSetActive(_Wfx, outputMode, 0);
                return;
            }
            _MaxxAudio.PresetSetActive(_Wfx, outputMode, preset.ocParameters[0].uParameterValue);
            if (WavesCustomPresetObj.GetCurrentIndex() < WavesCustomPresetObj.GetFactoryCount())
                return;
            for (int i = 1; i < preset.ocParameters.Count; i++)
                _MaxxAudio.SetParameter(_Wfx, unchecked((uint)preset.ocParameters[i].uParameterIndex), preset.ocParameters[i].uParameterValue);
        }

        internal override void Restore()
        {
            WavesCustomPresetObj.UpdateAllOutputIndex(0);
            ApplyCurrentPreset(OutputMode);
        }
    }
}
