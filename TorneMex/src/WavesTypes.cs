namespace TorneMex
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// One MaxxAudio preset as WavesCustomPresetObj keeps and saves it.
    /// </summary>
    public struct WavesCustomPreset
    {
        public string strPresetName;
        public byte bLabelsCount;
        public int uParameterCount;
        public ObservableCollection<WavesCustomParameter> ocParameters;
    }

    /// <summary>
    /// One parameter of a preset: the library's parameter ID and its value.
    /// </summary>
    public struct WavesCustomParameter
    {
        public int uParameterIndex;
        public int uParameterValue;
    }

    /// <summary>
    /// Sound modes of the factory presets, in the library's order; CUSTOM_SOUNDMODE is the count
    /// of factory presets and the first user preset index.
    /// </summary>
    public enum eWavesSoundMode
    {
        MOVIE_SOUNDMODE = 0,
        MUSIC_SOUNDMODE = 1,
        VOICE_SOUNDMODE = 2,
        GAME_SOUNDMODE = 3,
        CUSTOM_SOUNDMODE = 4
    }

    public enum eWavesPresetType
    {
        PRESET_TYPE_MAIN = 0
    }

    /// <summary>
    /// Output modes of the library; OUTPUTMODE_LARGE_EXT_SPK is the last one.
    /// </summary>
    public enum eWavesOutputMode
    {
        OUTPUTMODE_INTERNAL_SPK = 0,
        OUTPUTMODE_HEADPHONE = 1,
        OUTPUTMODE_EXT_SPK = 2,
        OUTPUTMODE_LARGE_EXT_SPK = 3
    }
}
