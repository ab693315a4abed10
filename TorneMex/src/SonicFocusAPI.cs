/*
 * Wraps a native sound-effects library that is loaded at run time rather than bound at build time.
 * The constructor picks the 64-bit or 32-bit DLL by pointer size and keeps the module handle. Each
 * public wrapper looks up one export by name, turns it into a delegate of matching signature,
 * calls it and passes the native int back unchanged. Every wrapper returns SF_ERROR without
 * calling anything while the handle is zero, whether loading failed or FreeSFLibrary has run.
 * SetContrast and GetContrast use the user-control wrappers to find vocal clarity controls, and
 * SavePreset writes back the preset that GetPreset reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace TorneMex
{
    class SonicFocusAPI
    {
        // Delegate functions
        private delegate int SFFXINIT();
        /// <summary>
        /// Each delegate, not the export, decides how its arguments are marshalled, so each
        /// signature must match the native function it is bound to by
        /// GetDelegateForFunctionPointer.
        /// </summary>
        private delegate int SFFXFREE();
        private delegate int SFFXCLEAN();
        /// <summary>
        /// The device ID string is passed to native code as a pointer to a null-terminated UTF-16
        /// string.
        /// </summary>
        private delegate int SFFXGETPLAYBACKDEVICEINDEX([MarshalAs(UnmanagedType.LPWStr)]String strDeviceID);
        private delegate int SFFXSETSELECTPLAYBACKDEVICE(int index);
        private delegate int SFFXSETPRESET(SFPresetNum presetNum);
        /// <summary>
        /// Same export as SFFXSETPRESET, but takes a plain int so a preset number can be passed
        /// without going through SFPresetNum.
        /// </summary>
        private delegate int V3SFFXSETPRESET(int presetNum);
        private delegate int SFFXGETPRESET();
        private delegate int SFFXSETPOWER(SFPowerMode mode);
        private delegate int SFFXGETPOWER();
        private delegate int SFFXSETSOLO(int soloValue);
        private delegate int SFFXGETSOLO();
        private delegate int SFFXSETUSERCONTROLVALUE(int index, int value);
        private delegate int SFFXGETUSERCONTROLVALUE(int index);
        private delegate int SFFXGETNUMUSERCONTROLS();
        /// <summary>
        /// The native function reports a control's type and maximum value through the two out
        /// parameters; its return value is a status code.
        /// </summary>
        private delegate int SFFXGETUSERCONTROLINFO(int index, out int type, out int maxValue);
        private delegate int SFFXGETDEFAULTINDEX();
        /// <summary>
        /// The callback delegate is marshalled to a native function pointer that the library keeps
        /// after the call returns.
        /// </summary>
        private delegate int SFFUN(SFAPICALLBACK cbFunc, IntPtr cbData, bool bPeakMeterNotify);
        private delegate int SFUNFUN();
        private delegate int SFFXRESETPRESET();

        /// <summary>
        /// Module handle shared by every wrapper; zero means the DLL never loaded or has been
        /// released by FreeSFLibrary.
        /// </summary>
        private IntPtr hModule = IntPtr.Zero;

        public const int SF_SUCCESS = 0;
        /// <summary>
        /// SF_ERROR is int.MinValue + 1 and SF_DISABLED is int.MinValue + 2. The wrappers also
        /// return SF_ERROR themselves when they cannot reach an export, so callers cannot tell that
        /// case apart from a native failure with the same code.
        /// </summary>
        public const int SF_ERROR = -2147483647;
        public const int SF_DISABLED = -2147483646;
        /// <summary>
        /// Control type codes, compared against the type that GetUserControlInfo reports for each
        /// control index.
        /// </summary>
        private const int SF_TYPE_VOCALCLARITY = 1;
        private const int SF_TYPE_SURROUND = 2;
        private const int SF_TYPE_BASS = 3;
        private const int SF_TYPE_ADAPTIVEVOLUME = 4;  
  
        //
        // Dll imports
        //
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpLibFileName);

        /// <summary>
        /// Export names are looked up as ANSI strings, which is the only form GetProcAddress
        /// accepts.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)]string lpProcName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("StringLib.Dll")]
        public static extern void PassLPWStr([MarshalAs(UnmanagedType.LPWStr)] string s);


        // c-tor
        public SonicFocusAPI()
            {
                    // A pointer size of 8 bytes means a 64-bit process, and a process can only
                    // load a DLL of its own bitness, so this check picks the matching build.
                    if (Marshal.SizeOf(typeof(IntPtr)) == 8)
                    {
                        // LoadLibrary returns zero on failure rather than throwing, which leaves
                        // hModule at zero and makes every wrapper return SF_ERROR.
                        hModule = LoadLibrary("SFCOM64.dll");
                    }
                    else
                    {
                        hModule = LoadLibrary("SFCOM.dll");
                    }
            }

        public void FreeSFLibrary()
            {
                    // The guard makes repeated calls harmless. Resetting the handle to zero
                    // afterwards stops the wrappers from looking up exports in a module that is no
                    // longer loaded.
                    if (hModule != IntPtr.Zero)
                       {
                            FreeLibrary(hModule);
                            hModule = IntPtr.Zero;
                       }        
            }


        //
        // Wrappers for SFCOM.dll functions
        //

        public int Init()
            {
                // SF_ERROR is the default result and is returned unchanged when the module is not
                // loaded; the same pattern repeats in every wrapper below.
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    // The export is resolved again on every call; nothing is cached between calls.
                    IntPtr pAPIInit = GetProcAddress(hModule, "sffxInitLite");
                    SFFXINIT SFInit = (SFFXINIT)Marshal.GetDelegateForFunctionPointer(pAPIInit, typeof(SFFXINIT));
                    if (SFInit != null)
                    {
                        returnValue = SFInit();
                    }
                }
                return (returnValue);
            }

        public int Free()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    // Calls the library's own free routine through sffxFreeLite. The DLL stays
                    // loaded until FreeSFLibrary is called.
                    IntPtr pAPIFree = GetProcAddress(hModule, "sffxFreeLite");
                    SFFXFREE SFFree = (SFFXFREE)Marshal.GetDelegateForFunctionPointer(pAPIFree, typeof(SFFXFREE));
                    if (SFFree != null)
                    {
                        returnValue = SFFree();
                    }
                }
                return (returnValue);
            }

        public int Clean()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIClean = GetProcAddress(hModule, "sffxClean");
                    SFFXCLEAN SFClean = (SFFXCLEAN)Marshal.GetDelegateForFunctionPointer(pAPIClean, typeof(SFFXCLEAN));
                    if (SFClean != null)
                    {
                        returnValue = SFClean();
                    }
                }
                return (returnValue);
            }

        public int GetPlaybackDeviceIndex([MarshalAs(UnmanagedType.LPWStr)]String strDeviceID)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetPlaybackDeviceIndex = GetProcAddress(hModule, "sffxGetPlaybackDeviceIndex");
                    SFFXGETPLAYBACKDEVICEINDEX SFGetPlaybackDeviceIndex = (SFFXGETPLAYBACKDEVICEINDEX)Marshal.GetDelegateForFunctionPointer(pAPIGetPlaybackDeviceIndex, typeof(SFFXGETPLAYBACKDEVICEINDEX));
                    if (SFGetPlaybackDeviceIndex != null)
                    {
                        // Returns the library's index for the given device ID. That index is what
                        // SetSelectedPlaybackDevice expects.
                        returnValue = SFGetPlaybackDeviceIndex(strDeviceID);
                    }
                }
                return (returnValue);
            }

        public int SetSelectedPlaybackDevice(int index)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPISetSelectedPlaybackDevice = GetProcAddress(hModule, "sffxSetSelectedPlaybackDevice");
                    SFFXSETSELECTPLAYBACKDEVICE SFSetSelectedPlaybackDevice = (SFFXSETSELECTPLAYBACKDEVICE)Marshal.GetDelegateForFunctionPointer(pAPISetSelectedPlaybackDevice, typeof(SFFXSETSELECTPLAYBACKDEVICE));
                    if (SFSetSelectedPlaybackDevice != null)
                    {
                        // Index as produced by GetPlaybackDeviceIndex or GetDefaultIndex.
                        returnValue = SFSetSelectedPlaybackDevice(index);
                    }                    
                }
                return (returnValue);
            }

        public int SetPower(SFPowerMode mode)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPISetPower = GetProcAddress(hModule, "sffxSetPower");
                    SFFXSETPOWER SFSetPower = (SFFXSETPOWER)Marshal.GetDelegateForFunctionPointer(pAPISetPower, typeof(SFFXSETPOWER));
                    if (SFSetPower != null)
                    {
                        // The enum value is passed to native code as its underlying integer.
                        returnValue = SFSetPower(mode);
                    }                   
                }
                return (returnValue);         
            }
        
        public int GetPower()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetPower = GetProcAddress(hModule, "sffxGetPower");
                    SFFXGETPOWER SFGetPower = (SFFXGETPOWER)Marshal.GetDelegateForFunctionPointer(pAPIGetPower, typeof(SFFXGETPOWER));
                    if (SFGetPower != null)
                    {
                        returnValue = SFGetPower();
                    }
                }
                return (returnValue);
            }

        public int SetPreset(SFPresetNum presetNum)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPISetPreset = GetProcAddress(hModule, "sffxSetPreset");
                    SFFXSETPRESET SFSetPreset = (SFFXSETPRESET)Marshal.GetDelegateForFunctionPointer(pAPISetPreset, typeof(SFFXSETPRESET));
                    if (SFSetPreset != null)
                    {
                        returnValue = SFSetPreset(presetNum);
                    }
                }
                return (returnValue);
            }

        public int V3SetPreset(int presetNum)
        {
            int returnValue = SF_ERROR;
            if (hModule != IntPtr.Zero)
            {
                IntPtr pAPISetPreset = GetProcAddress(hModule, "sffxSetPreset");
                // Binds the same sffxSetPreset export as SetPreset, but through the int-typed
                // delegate.
                V3SFFXSETPRESET V3SFSetPreset = (V3SFFXSETPRESET)Marshal.GetDelegateForFunctionPointer(pAPISetPreset, typeof(V3SFFXSETPRESET));
                if (V3SFSetPreset != null)
                {
                    returnValue = V3SFSetPreset(presetNum);
                }
            }
            return (returnValue);
        }

        public int GetPreset()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetPreset = GetProcAddress(hModule, "sffxGetPreset");
                    SFFXGETPRESET SFGetPreset = (SFFXGETPRESET)Marshal.GetDelegateForFunctionPointer(pAPIGetPreset, typeof(SFFXGETPRESET));
                    if (SFGetPreset != null)
                    {
                        returnValue = SFGetPreset();
                    }
                }
                return (returnValue);
            }

        public int SetSolo(int soloValue)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPISetSolo = GetProcAddress(hModule, "sffxSetSolo");
                    SFFXSETSOLO SFSetSolo = (SFFXSETSOLO)Marshal.GetDelegateForFunctionPointer(pAPISetSolo, typeof(SFFXSETSOLO));
                    if (SFSetSolo != null)
                    {
                        returnValue = SFSetSolo(soloValue);
                    }
                }
                return (returnValue);
            }

        public int GetSolo()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetSolo = GetProcAddress(hModule, "sffxGetSolo");
                    SFFXGETSOLO SFGetSolo = (SFFXGETSOLO)Marshal.GetDelegateForFunctionPointer(pAPIGetSolo, typeof(SFFXGETSOLO));
                    if (SFGetSolo != null)
                    {
                        returnValue = SFGetSolo();
                    }
                }
                return (returnValue);
            }

        public int SetContrast(int contrastValue)
            {
                int returnValue = SF_ERROR;
                // If the count comes back as SF_ERROR (negative) or as zero, the loop body never
                // runs and the method returns SF_ERROR.
                int count = GetNumUserControls();
                for (int index = 0; index < count; index++)
                {
                    int type = 0, maxValue = 0;
                    // When the module is not loaded, type comes back as 0. That matches no SF_TYPE
                    // constant, so the index is skipped.
                    GetUserControlInfo(index, out type, out maxValue);
                    // There is no break, so every vocal clarity control is set and returnValue
                    // holds the last one's result. For example, with three controls of which only
                    // index 1 has type 1, the only call made is SetUserControlValue(1,
                    // contrastValue).
                    if (type == SF_TYPE_VOCALCLARITY)
                    {
                        returnValue = SetUserControlValue(index, contrastValue);
                    }
                }
                return (returnValue);
            }

        public int GetContrast()
            {
                int returnValue = SF_ERROR;
                int count = GetNumUserControls();
                for (int index = 0; index < count; index++)
                {
                    int type = 0, maxValue = 0;
                    // Uses the same scan as SetContrast. If several controls have the vocal
                    // clarity type, the value of the last one is returned; if none does, the
                    // result is SF_ERROR.
                    GetUserControlInfo(index, out type, out maxValue);
                    if (type == SF_TYPE_VOCALCLARITY)
                    {
                        returnValue = GetUserControlValue(index);
                    }
                }
                return (returnValue);
            }

        public int SetUserControlValue(int index, int value)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPISetUserControlValue = GetProcAddress(hModule, "sffxSetUserControlValue");
                    SFFXSETUSERCONTROLVALUE SFSetUserControlValue = (SFFXSETUSERCONTROLVALUE)Marshal.GetDelegateForFunctionPointer(pAPISetUserControlValue, typeof(SFFXSETUSERCONTROLVALUE));
                    if (SFSetUserControlValue != null)
                    {
                        // The index is a position in the range 0 to GetNumUserControls() - 1,
                        // which the contrast methods use to locate a control.
                        returnValue = SFSetUserControlValue(index, value);
                    }
                }
                return (returnValue);
            }

        public int GetUserControlValue(int index)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetUserControlValue = GetProcAddress(hModule, "sffxGetUserControlValue");
                    SFFXGETUSERCONTROLVALUE SFGetUserControlValue = (SFFXGETUSERCONTROLVALUE)Marshal.GetDelegateForFunctionPointer(pAPIGetUserControlValue, typeof(SFFXGETUSERCONTROLVALUE));
                    if (SFGetUserControlValue != null)
                    {
                        returnValue = SFGetUserControlValue(index);
                    }
                }
                return (returnValue);
            }


        public int GetNumUserControls()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetNumUserControls = GetProcAddress(hModule, "sffxGetNumUserControls");
                    SFFXGETNUMUSERCONTROLS SFGetNumUserControls = (SFFXGETNUMUSERCONTROLS)Marshal.GetDelegateForFunctionPointer(pAPIGetNumUserControls, typeof(SFFXGETNUMUSERCONTROLS));
                    if (SFGetNumUserControls != null)
                    {
                        // On success this is the control count that SetContrast and GetContrast
                        // loop over.
                        returnValue = SFGetNumUserControls();
                    }
                }
                return (returnValue);
            }

        public int GetUserControlInfo(int index, out int type, out int maxValue)
            {
                int returnValue = SF_ERROR;
                // These locals ensure both out parameters are assigned on every path. When the
                // module is not loaded, the caller gets 0 for both, and SF_ERROR as the result.
                int local_type = 0;
                int local_maxValue = 0;
                
                if (hModule != IntPtr.Zero)
                {
                    IntPtr pAPIGetUserControlInfo = GetProcAddress(hModule, "sffxGetUserControlInfo");
                    SFFXGETUSERCONTROLINFO SFGetUserControlInfo = (SFFXGETUSERCONTROLINFO)Marshal.GetDelegateForFunctionPointer(pAPIGetUserControlInfo, typeof(SFFXGETUSERCONTROLINFO));
                    if (SFGetUserControlInfo != null)
                    {
                        returnValue = SFGetUserControlInfo(index, out local_type, out local_maxValue);
                    }                    
                }
                type = local_type;
                maxValue = local_maxValue;
                return (returnValue);
            }

        public int GetDefaultIndex()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    // The export name, sffxGetDefaultPlaybackDevice, differs from the wrapper's
                    // name. The result is a device index suitable for SetSelectedPlaybackDevice.
                    IntPtr pAPIGetDefaultIndex = GetProcAddress(hModule, "sffxGetDefaultPlaybackDevice");
                    SFFXGETDEFAULTINDEX SFGetDefaultIndex = (SFFXGETDEFAULTINDEX)Marshal.GetDelegateForFunctionPointer(pAPIGetDefaultIndex, typeof(SFFXGETDEFAULTINDEX));
                    if (SFGetDefaultIndex != null)
                    {
                        returnValue = SFGetDefaultIndex();
                    }
                }
                return (returnValue);
            }

        public int SavePreset()
            {
                int returnValue = SF_ERROR;
                // Reads the active preset and writes it straight back through SetPreset. Only
                // SF_ERROR stops that write; any other value, including SF_DISABLED, is cast to
                // SFPresetNum and sent.
                int preset = GetPreset();
                if (preset != SF_ERROR)
                {
                    returnValue = SetPreset((SFPresetNum)preset);
                }
                return (returnValue);
            }

        public int ResetPreset()
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    // Calls sffxResetPreset with no arguments and returns its status unchanged.
                    IntPtr pAPIResetPreset = GetProcAddress(hModule, "sffxResetPreset");
                    SFFXRESETPRESET SFResetPreset = (SFFXRESETPRESET)Marshal.GetDelegateForFunctionPointer(pAPIResetPreset, typeof(SFFXRESETPRESET));
                    if (SFResetPreset != null)
                    {
                        returnValue = SFResetPreset();
                    }
                }
                return (returnValue);
            }

        public int RegisterNotificationCallback(SFAPICALLBACK cbFunc, IntPtr cbData, bool bPeakMeterNotify)
            {
                int returnValue = SF_ERROR;
                if (hModule != IntPtr.Zero)
                {
                    // The caller must keep cbFunc referenced for as long as it stays registered,
                    // because the marshalled function pointer is only valid while the delegate is
                    // alive. cbData is handed to native code as an opaque pointer, and
                    // bPeakMeterNotify is marshalled as a 4-byte Win32 BOOL by default.
                    IntPtr pAPIRegisterNotificationCallback = GetProcAddress(hModule, "sffxRegisterNotificationCallback");
                    SFFUN SFRegisterNotificationCallback = (SFFUN)Marshal.GetDelegateForFunctionPointer(pAPIRegisterNotificationCallback, typeof(SFFUN));
                    if (SFRegisterNotificationCallback != null)
                    {
                        returnValue = SFRegisterNotificationCallback(cbFunc, cbData, bPeakMeterNotify);
                    }
                }
                return (returnValue);
            }

        public int UnregisterNotificationCallback()
        {
            int returnValue = SF_ERROR;
            if (hModule != IntPtr.Zero)
            {
                // Takes no arguments, so it removes whatever callback RegisterNotificationCallback
                // last installed. After this returns, the caller no longer needs to keep that
                // delegate referenced.
                IntPtr pAPIUregisterNotificationCallback = GetProcAddress(hModule, "sffxUnregisterNotificationCallback");
                SFUNFUN SFUnregisterNotificationCallback = (SFUNFUN)Marshal.GetDelegateForFunctionPointer(pAPIUregisterNotificationCallback, typeof(SFUNFUN));
                if (SFUnregisterNotificationCallback != null)
                {
                    returnValue = SFUnregisterNotificationCallback();
                }
            }
            return (returnValue);
        }
    }
}
