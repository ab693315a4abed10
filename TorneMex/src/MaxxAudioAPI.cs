using System;
using System.Runtime.InteropServices;

namespace TorneMex
{
    /// <summary>
    /// Wraps the MaxxAudio library loaded at construction, as SonicFocusAPI does for its library.
    /// Every wrapper fails (MAXX_ERROR or false) while no module is loaded. The wfx argument is a
    /// native WAVEFORMATEX of the stream the presets apply to.
    /// </summary>
    class MaxxAudioAPI
    {
        // Delegate functions
        private delegate int MAXXPRESETGETACTIVE(IntPtr wfx, out int outputMode, out int soundMode);
        private delegate int MAXXPRESETSETACTIVE(IntPtr wfx, int outputMode, int soundMode);
        private delegate int MAXXPRESETGETNAME(IntPtr wfx, [Out] byte[] name, int nameLength, int outputMode, int soundMode, int presetType);
        private delegate int MAXXPRESETGETDEFAULTPARAMETER(IntPtr wfx, uint param, out double value, int outputMode, int soundMode);
        private delegate int MAXXSETPARAMETER(IntPtr wfx, uint param, double value);

        private IntPtr hModule = IntPtr.Zero;

        public const int MAXX_SUCCESS = 0;
        public const int MAXX_ERROR = -1;

        //
        // Dll imports
        //
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpLibFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)]string lpProcName);

        // c-tor
        public MaxxAudioAPI()
        {
            // A 64-bit process can only load the 64-bit build of the library. If loading fails,
            // hModule stays zero.
            if (Marshal.SizeOf(typeof(IntPtr)) == 8)
            {
                hModule = LoadLibrary("MaxxAudioAPI64.dll");
            }
            else
            {
                hModule = LoadLibrary("MaxxAudioAPI.dll");
            }
        }

        private Delegate GetFunction(string name, Type type)
        {
            if (hModule == IntPtr.Zero)
                return null;
            IntPtr pAPI = GetProcAddress(hModule, name);
            if (pAPI == IntPtr.Zero)
                return null;
            return Marshal.GetDelegateForFunctionPointer(pAPI, type);
        }

        /// <summary>
        /// Reads the active output mode and sound mode; both are -1 when the call fails.
        /// </summary>
        public int PresetGetActive(IntPtr wfx, out int outputMode, out int soundMode)
        {
            outputMode = -1;
            soundMode = -1;
            MAXXPRESETGETACTIVE func = (MAXXPRESETGETACTIVE)GetFunction("MaxxPresetGetActive", typeof(MAXXPRESETGETACTIVE));
            return (func != null) ? func(wfx, out outputMode, out soundMode) : MAXX_ERROR;
        }

        public int PresetSetActive(IntPtr wfx, int outputMode, int soundMode)
        {
            MAXXPRESETSETACTIVE func = (MAXXPRESETSETACTIVE)GetFunction("MaxxPresetSetActive", typeof(MAXXPRESETSETACTIVE));
            return (func != null) ? func(wfx, outputMode, soundMode) : MAXX_ERROR;
        }

        /// <summary>
        /// Copies the factory preset's name, one byte a character and NUL-ended, into name; false
        /// when the library has no preset of that index.
        /// </summary>
        public bool PresetGetName(IntPtr wfx, byte[] name, int nameLength, int outputMode, int soundMode, int presetType)
        {
            MAXXPRESETGETNAME func = (MAXXPRESETGETNAME)GetFunction("MaxxPresetGetName", typeof(MAXXPRESETGETNAME));
            return (func != null) && (func(wfx, name, nameLength, outputMode, soundMode, presetType) == MAXX_SUCCESS);
        }

        public int PresetGetDefaultParameter(IntPtr wfx, uint param, out double value, int outputMode, int soundMode)
        {
            value = 0.0;
            MAXXPRESETGETDEFAULTPARAMETER func = (MAXXPRESETGETDEFAULTPARAMETER)GetFunction("MaxxPresetGetDefaultParameter", typeof(MAXXPRESETGETDEFAULTPARAMETER));
            return (func != null) ? func(wfx, param, out value, outputMode, soundMode) : MAXX_ERROR;
        }

        public int SetParameter(IntPtr wfx, uint param, double value)
        {
            MAXXSETPARAMETER func = (MAXXSETPARAMETER)GetFunction("MaxxSetParameter", typeof(MAXXSETPARAMETER));
            return (func != null) ? func(wfx, param, value) : MAXX_ERROR;
        }
    }
}
