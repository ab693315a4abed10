/*
 * Wraps an input-monitoring service for one device, connecting that device to a chosen playback
 * device and switching the connection on or off. The cached IsVista flag selects one of two code
 * paths. On the Vista path, each playback device's connection state is queried and set one by one.
 * On the Win7 path, the service is asked for a single render device and an enable flag.
 * PlaybackDevices rebuilds two parallel lists, handles in _PDArray and names in _PlaybackDevices,
 * and SelectedIndex and the Vista-path Enable setter index into _PDArray, so it must be read
 * first. Most service exceptions are swallowed, leaving default results.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Collections.ObjectModel;

using TorneMex.Interfaces;

namespace TorneMex
{
    public class ZALNORIAInputMonitor
    {
        /// <summary>
        /// Flag values for LoadLibraryEx's dwFlags; the DefaultPlaybackDevice getter passes
        /// LOAD_LIBRARY_AS_DATAFILE so the module is mapped only for reading its resources.
        /// </summary>
        private const uint LOAD_LIBRARY_AS_DATAFILE          = 0x00000002;
        private const uint DONT_RESOLVE_DLL_REFERENCES       = 0x00000001;
        private const uint LOAD_WITH_ALTERED_SEARCH_PATH     = 0x00000008;
        private const uint LOAD_IGNORE_CODE_AUTHZ_LEVEL      = 0x00000010;
        private const uint LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE= 0x00000040;

        [DllImport("kernel32.dll")]
        static extern IntPtr LoadLibraryEx([MarshalAs(UnmanagedType.LPStr)]string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        static extern int LoadString(
             IntPtr hInstance,           // handle to module              
             uint   uID,                 // string resource identifier
             StringBuilder lpBuffer,        // address of buffer for resource
             int    nBufferMax          // size of buffer
             );

        private const uint IDS_MMSYS_DEFAULT_PLAYBACK_DEVICE = 305; //IDS_DEFAULT_PLAYBACK_DEVICE

        /// <summary>
        /// Shared by all instances once resolved; null means the name has not been looked up yet.
        /// </summary>
        private static string _DefaultPlaybackDevice = null;

        private string DefaultPlaybackDevice
        {
            get
            {
                if (_DefaultPlaybackDevice == null)
                {
                    // Loading mmsys.cpl as a data file lets its string table be read without
                    // running its code; if it cannot be loaded, the literal fallback name below is
                    // cached instead.
                    IntPtr mmsysModule = LoadLibraryEx("mmsys.cpl", IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE);
                    if (mmsysModule != IntPtr.Zero)
                    {
                        StringBuilder strBuffer = new StringBuilder(260); //MAX_PATH
                        LoadString(mmsysModule, IDS_MMSYS_DEFAULT_PLAYBACK_DEVICE, strBuffer, strBuffer.Capacity + 1);
                        _DefaultPlaybackDevice = strBuffer.ToString();
                        // The module is released only after the string has been copied out of the
                        // buffer.
                        FreeLibrary(mmsysModule);
                    }
                    else
                        _DefaultPlaybackDevice = "Default Playback Device";
                }
                return _DefaultPlaybackDevice;
            }
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool FreeLibrary(IntPtr hModule);

        private ZALNORIADevice _Device;
        /// <summary>
        /// Shared by every instance; if creating it throws, it stays null and the next constructor
        /// tries again.
        /// </summary>
        private static IInputMonitor _IMCtrl;
        /// <summary>
        /// _PDArray and _PlaybackDevices are filled together in the same order, so a position in
        /// the displayed name list is also a position in _PDArray.
        /// </summary>
        private Collection<PlaybackDevice> _PDArray = new Collection<PlaybackDevice>();
        private ObservableCollection<string> _PlaybackDevices = new ObservableCollection<string>();

        /// <summary>
        /// Three-state cache for IsVista: 0 means not yet computed, 1 means the Vista path, 2 means
        /// the Win7 path; because it is static, the first instance's result applies to all
        /// instances.
        /// </summary>
        private static int _IsVista = 0;

        public bool IsIMAvailable
        {
            get;
            private set;
        }

        internal ZALNORIAInputMonitor(ZALNORIADevice device)
        {
            this._Device = device;

            // Must be set true first, because the PlaybackDevices getter returns null when this is
            // false and the Vista check below reads its Count.
            IsIMAvailable = true;

            if (_IMCtrl == null)
            {
                try
                {
                    // Any exception here leaves _IMCtrl null, and the else branch below then marks
                    // monitoring unavailable.
                    _IMCtrl = new _InputMonitor() as IInputMonitor;
                }
                catch (Exception ex)
                {
                    // may be due to no not installed ZALNORIA Audio Service
                    _IMCtrl = null;
                }
            }

            if (_IMCtrl != null)
            {
                // The Vista path needs this device reported as supported and at least one
                // supported, visible playback device; the Win7 path leaves IsIMAvailable true
                // whenever the service object exists.
                if (this.IsVista)
                {
                    int deviceSupported = 0;
                    try
                    {
                        // If the call throws, deviceSupported stays 0 and the device is treated as
                        // unsupported.
                        _IMCtrl.IsSupportedDevice(device.DeviceHandle, out deviceSupported);
                    }
                    catch (Exception ex)
                    {
                    }

                    if (deviceSupported != 0)
                    {
                        if (this.PlaybackDevices.Count > 0)
                        {
                            IsIMAvailable = true;
                            return;
                        }
                        else
                        {
                            IsIMAvailable = false;
                            return;
                        }
                    }

                    IsIMAvailable = false;
                    return;
                }
            }
            else
            {
                IsIMAvailable = false;
            }
        }

        private bool IsVista
        {
            get
            {
                if (_IsVista == 0)
                {
                    // Windows version 6.0 selects the Vista path directly; other versions use it
                    // only when reading VIM_Override_Win7 from system config storage succeeds.
                    if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0)
                    {
                        _IsVista = 1;
                    }
                    else
                    {
                        _IsVista = 2;

                        IStorageCtrl storage = _Device.EpStorageCtrl as IStorageCtrl;

                        string value = "VIM_Override_Win7";
                        string pBuffer = "";
                        uint cchBufferOut = 0;

                        int result;
                        result = storage.GetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_Stacsv, pBuffer, value, out cchBufferOut);
                        // A zero result with cchBufferOut above zero switches to the Vista path;
                        // for example, result 0 with cchBufferOut 0 keeps the value 2.
                        if ((result == 0) && (cchBufferOut > 0))
                            _IsVista = 1;
                    }
                }

                if (_IsVista == 1)
                    return true;
                else
                    return false;
            }
        }

        public ObservableCollection<string> PlaybackDevices
        {
            get
            {
                // Returns null rather than an empty list when monitoring is unavailable, so
                // callers must check for null.
                if (!IsIMAvailable)
                    return null;

                // Both lists are cleared and rebuilt on every read, so the same collection
                // instance is returned but its contents follow the current render devices.
                _PlaybackDevices.Clear();
                _PDArray.Clear();

                // The Win7 path puts a default entry with handle 0 at index 0; with two visible
                // render devices, the lists hold three entries and the first real device sits at
                // index 1.
                if (!IsVista)
                {
                    _PDArray.Add(new PlaybackDevice(DefaultPlaybackDevice, 0));
                    _PlaybackDevices.Add(DefaultPlaybackDevice);
                }

                foreach (ZALNORIADevice renderDevice in _Device.DEPortal.RenderDevicesMirror)
                {
                    bool deviceSupported = true;
                    if (IsVista)
                    {
                        try
                        {
                            int supported = 0;
                            // A throwing call or a zero result drops the device from the list on
                            // the Vista path.
                            _IMCtrl.IsSupportedDevice(renderDevice.DeviceHandle, out supported);
                            deviceSupported = (supported == 0 ? false : true);
                        }
                        catch (Exception ex)
                        {
                            deviceSupported = false;
                        }
                    }

                    // Devices that are not marked visible are skipped on both paths.
                    if (deviceSupported && renderDevice.DeviceVisibility)
                    {
                        _PDArray.Add(new PlaybackDevice(renderDevice.DeviceName, renderDevice.DeviceHandle));
                        _PlaybackDevices.Add(renderDevice.DeviceName);
                    }
                }

                return _PlaybackDevices;
            }
        }

        /// <summary>
        /// Last known selection, shared by both SelectedIndex accessors and the Enable setter.
        /// </summary>
        private int theIndex = 0;
        public int SelectedIndex
        {
            get
            {
                if (!IsIMAvailable)
                    return -1;

                // Relies on _PDArray from the last PlaybackDevices read; if no entry matches,
                // theIndex keeps its previous value, which starts at 0.
                if (IsVista)
                {
                    int i = 0;
                    foreach (PlaybackDevice pd in _PDArray)
                    {
                        int isConnected = 0;
                        // Picks the first playback device that the service reports as connected to
                        // this device.
                        int result = _IMCtrl.GetConnectionState(pd.DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, out isConnected);
                        if ((result == 0) && (isConnected != 0))
                        {
                            theIndex = i;
                            break;
                        }
                        i++;
                    }
                }
                else
                {
                    int device = 0;
                    try
                    {
                        // If the call throws, device stays 0, which matches the default entry at
                        // index 0 on the Win7 path.
                        _IMCtrl.Win7GetRenderDevice(this._Device.DeviceHandle, out device);
                    }
                    catch (Exception ex)
                    {
                    }

                    int i = 0;
                    foreach (PlaybackDevice pd in _PDArray)
                    {
                        if (pd.DeviceHandle == device)
                        {
                            theIndex = i;
                            break;
                        }
                        i++;
                    }
                }
                return theIndex;
            }
            set
            {
                if (!IsIMAvailable)
                    return;

                // Out-of-range indices are ignored, including every value when _PDArray is empty.
                if ((value < 0) || (value >= _PDArray.Count))
                    return;

                if (IsVista)
                {
                    // While monitoring is on, the selection takes effect at once: other connected
                    // playback devices are disconnected first, then the chosen one is connected if
                    // it is not already.
                    if (Enable)
                    {
                        foreach (PlaybackDevice pd in _PDArray)
                        {
                            if (pd.DeviceHandle != _PDArray[value].DeviceHandle)
                            {
                                int isConnected = 0;
                                _IMCtrl.GetConnectionState(pd.DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, out isConnected);
                                if (isConnected != 0)
                                {
                                    try
                                    {
                                        _IMCtrl.SetConnectionState(pd.DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, 0);
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }

                        int isSelectedConnected = 0;
                        _IMCtrl.GetConnectionState(_PDArray[value].DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, out isSelectedConnected);
                        if (isSelectedConnected == 0)
                        {
                            try
                            {
                                _IMCtrl.SetConnectionState(_PDArray[value].DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, 1);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    // theIndex is stored even while monitoring is off, so a later Enable = true
                    // connects the chosen device.
                    theIndex = value;
                }
                else
                {
                    try
                    {
                        // The Win7 path does not store theIndex; its getter reads the selection
                        // back from the service instead.
                        _IMCtrl.Win7SetRenderDevice(this._Device.DeviceHandle, _PDArray[value].DeviceHandle);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        public bool Enable
        {
            get
            {
                if (!IsIMAvailable)
                    return false;

                bool ret = false;

                // On the Vista path, monitoring counts as enabled when any listed playback device
                // is connected, not only the selected one.
                if (IsVista)
                {
                    foreach (PlaybackDevice pd in _PDArray)
                    {
                        int isConnected = 0;
                        int result = _IMCtrl.GetConnectionState(pd.DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, out isConnected);
                        if ((result == 0) && (isConnected != 0))
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                else
                {
                    try
                    {
                        int enable = 0;
                        _IMCtrl.Win7GetEnable(this._Device.DeviceHandle, out enable);
                        ret = (enable == 0 ? false : true);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                return ret;
            }
            set
            {
                if (!IsIMAvailable)
                    return;

                if (IsVista)
                {
                    try
                    {
                        // Acts on _PDArray[theIndex]; an index outside the list throws inside the
                        // try, and the change is silently dropped.
                        _IMCtrl.SetConnectionState(_PDArray[theIndex].DeviceHandle, this._Device.DeviceHandle, ZALNORIAInputMonitorApp.IM_APP_IM, value ? 1 : 0);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else
                {
                    try
                    {
                        _IMCtrl.Win7SetEnable(this._Device.DeviceHandle, value ? 1 : 0);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Only the Win7 path supports this setting: on the Vista path the getter returns false and
        /// the setter does nothing. Unlike the other properties, it does not check IsIMAvailable,
        /// and any exception from the service call leaves the result false.
        /// </summary>
        public bool EnableAutomaticDisable
        {
            get
            {
                bool ret = false;
                if (!IsVista)
                {
                    try
                    {
                        int enable = 0;
                        _IMCtrl.Win7GetPauseOnBattery(this._Device.DeviceHandle, out enable);
                        ret = (enable == 0 ? false : true);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                return ret;
            }
            set
            {
                if (!IsVista)
                {
                    try
                    {
                        _IMCtrl.Win7SetPauseOnBattery(this._Device.DeviceHandle, value ? 1 : 0);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        public bool IsAutomaticDisableAvailable
        {
            get
            {
                // Uses the same path check as EnableAutomaticDisable, so it is true exactly when
                // that property does anything.
                return !IsVista;
            }
        }

    }
}
