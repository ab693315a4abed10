namespace TorneMex
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Presets of the SonicFocus library, as sffxSetPreset and sffxGetPreset number them.
    /// </summary>
    public enum SFPresetNum
    {
        SF_PRESET_MUSIC = 0,
        SF_PRESET_MOVIE = 1,
        SF_PRESET_GAME = 2
    }

    /// <summary>
    /// Power state of the SonicFocus effect, as sffxSetPower and sffxGetPower number it.
    /// </summary>
    public enum SFPowerMode
    {
        SF_POWER_OFF = 0,
        SF_POWER_ON = 1
    }

    /// <summary>
    /// Notification callback handed to sffxRegisterNotificationCallback; cbData is the pointer
    /// given at registration.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void SFAPICALLBACK(int notification, IntPtr cbData);
}
