/*
 * Runs the start of the WPF application: it keeps a single instance, loads the navigation and
 * startup configuration, picks the window title and icon from stored settings, and then shows the
 * main window. Application_Startup saves the command-line arguments to a file and brings any
 * running copy to the front. If there is no running copy, it merges the default resources and
 * calls LoadGUIConfiguration and then LoadStartupSetting, which share their results through
 * ObjectProvider.Instance. The static fields set here are read through App's properties by the
 * rest of the interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Drawing.Imaging;
using System.Reflection;
using System.Resources;
using System.Windows.Resources;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Text;
using RalvoNia;
using System.Windows.Threading;
using System.Windows.Data;
using ZALNORIAAudioUtility;
using TorneMex.Interfaces;

namespace RalvoNia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Window-handle and message values used only by the single-instance hand-off in
        /// Application_Startup, which brings the running copy to the front and restores it.
        /// </summary>
        private const int HWND_TOPMOST = -1;
        private const int HWND_NOTOPMOST = -2;
        private const uint TOPMOST_FLAGS = 0x43;
        private const uint NOTOPMOST_FLAGS = 0x03;
        private const int WM_APP_NOTIFY = 0x8001;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_RESTORE = 0xF120;

        // Raw interface to TorneMex._StorageCtrl, used to read the OEM configuration from the registry
        IStorageCtrl _RawStorageCtrl = null;
        /// <summary>
        /// Null until Application_Startup assigns it, after LoadStartupSetting succeeds; FlowDir
        /// and Language throw NullReferenceException if read before then.
        /// </summary>
        static private UISetting uiSetting = null;
        /// <summary>
        /// Set by LoadStartupSetting from the .startup file and left null if reading it fails.
        /// </summary>
        static private StartupSetting startupSetting = null;
        /// <summary>
        /// Created by LoadStartupSetting from the type named in the startup settings; it supplies
        /// the default GUI configuration, resources and splash.
        /// </summary>
        static private IIDTGUIEntry guiEntry = null;
        /// <summary>
        /// Default title and icon; createMainWindow overwrites both when the stored icon setting
        /// reads successfully, before the main window is built.
        /// </summary>
        public static string AppTitle = "ZALNORIA Audio Control Panel";
        public static string strIconPath = "Pack://application:,,,/PCAudio.ico";
        /// <summary>
        /// Stays empty unless the stored content preset name reads successfully and is non-empty.
        /// </summary>
        public static string strZALNORIAContentPresetName = "";
        /// <summary>
        /// Only ever set to true, by createMainWindow when the stored all-in-one value is non-zero.
        /// </summary>
        public static bool bAllInOneMode = false;
        /// <summary>
        /// Holds the raw stored icon value cast to the enum, so values that have no case in the
        /// title switch are kept as they are.
        /// </summary>
        public static EnumAppIcons enumAppIcon = EnumAppIcons.eIco_ZALNORIA;

        /// <summary>
        /// Only the two language paths listed give right-to-left; every other value of
        /// UISetting.Language, including the fallback set at startup, gives left-to-right.
        /// </summary>
        public static FlowDirection FlowDir
        {
            get
            {
                return (UISetting.Language.Equals("LANGUAGE/X401") || UISetting.Language.Equals("LANGUAGE/X40D")) ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }
        }

        public static UISetting UISetting
        {
            get 
            { 
                return App.uiSetting;
            }
        }

        public static StartupSetting StartupSetting
        {
            get
            {
                return App.startupSetting;
            }
        }

        public static IIDTGUIEntry GUIEntry
        {
            get
            {
                return App.guiEntry;
            }
        }

        public static string Language
        {
            get
            {
                return UISetting.Language;
            }
        }

        /// <summary>
        /// Runs in a fixed order: save the arguments, check for a single instance, merge the
        /// default resources, load the navigation file, load the startup settings, settle the
        /// language and then build the main window.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {            
            #region Handle start up arguments

            try
            {
                
                // Each start that has arguments deletes the old NetGUI.cmd and writes a new one,
                // so the file only ever holds the latest arguments. It is written before the
                // single-instance check, so it is already in place when a running copy is
                // notified.
                if (e.Args != null && e.Args.Length > 0)
                {
                    String appDataProviderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    String cmdBufferProviderPath = Path.Combine(appDataProviderPath, "ZALNORIA\\NetGUI\\Cmd");
                    if (!Directory.Exists(cmdBufferProviderPath))
                    {
                        Directory.CreateDirectory(cmdBufferProviderPath);
                    }
                    String cmdBufferProviderFilePath = Path.Combine(cmdBufferProviderPath, "NetGUI.cmd");
                    if (File.Exists(cmdBufferProviderFilePath))
                    {
                        File.Delete(cmdBufferProviderFilePath);
                    }

                    Serializer.XmlSerialize(cmdBufferProviderFilePath, false, e.Args);
                }

            }
            catch(Exception ex)
            {
                throw ex;
            }

            #endregion Handle start up arguments

            // Make single instance
            Process currentProcess = Process.GetCurrentProcess();
            // The list includes this process itself, so more than one entry means another copy
            // with the same process name is running.
            Process[] anotherProcesses = Process.GetProcessesByName(currentProcess.ProcessName);

            if (anotherProcesses.Length > 1)
            {
                Process anotherInstance = null;

                foreach (Process p in anotherProcesses)
                {
                    IntPtr hWnd = p.MainWindowHandle;

                    anotherInstance = p;

                    // Copies that have no main window yet (handle zero) are skipped. Only copies
                    // that already show a window get the notify and restore messages.
                    if (anotherInstance.MainWindowHandle != (IntPtr)0)
                    {
                        // Making the window topmost and then not topmost brings it above other
                        // windows without keeping it pinned on top.
                        Win32API.SetWindowPos(anotherInstance.MainWindowHandle, new IntPtr(HWND_TOPMOST), 0, 0, 0, 0, TOPMOST_FLAGS);
                        Win32API.SetForegroundWindow(anotherInstance.MainWindowHandle);
                        Win32API.SetWindowPos(anotherInstance.MainWindowHandle, new IntPtr(HWND_NOTOPMOST), 0, 0, 0, 0, NOTOPMOST_FLAGS);
                        // SendMessage waits until the target window has handled each message, so
                        // the notify is processed before the restore is sent.
                        Win32API.SendMessage(anotherInstance.MainWindowHandle, WM_APP_NOTIFY, (IntPtr)0, (IntPtr)0);
                        Win32API.SendMessage(anotherInstance.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_RESTORE, (IntPtr)0);
                    }
                }

                // This copy leaves once the running one has been brought forward; no window is
                // made here.
                Application.Current.Shutdown();
            }
            else
            {
                // Load default icon sources
                try
                {
                    // DataResource.xaml is merged first, so dictionaries merged later by
                    // LoadResources take precedence for duplicate keys.
                    ResourceDictionary resourceDictionary = new ResourceDictionary();
                    resourceDictionary.Source = new Uri(@"pack://application:,,,/Resources/DataResource.xaml", UriKind.Absolute);

                    Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
                }
                catch (Exception ex)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Fail to init resources of the startup assembly!");
                    sb.AppendLine(ex.Message);
                    MessageBox.Show(sb.ToString());
                    Application.Current.Shutdown(0);
                    return;
                }

                // The application exits when the main window closes, even if other windows are
                // still open.
                ShutdownMode = ShutdownMode.OnMainWindowClose;
                
                // Must run before LoadStartupSetting, which checks ExternalGUIConfiguration to
                // decide whether the embedded resources still need loading.
                LoadGUIConfiguration();

                // Shutdown only queues the exit, so a failed start returns before the main window
                // is made.
                if (!LoadStartupSetting())
                    return;
                uiSetting = new UISetting();
                
                var xdp = (XmlDataProvider)ObjectProvider.Instance.StringProvider;

                if (xdp != null)
                {   
                    var doc = xdp.Document;
                    
                    if (doc != null)
                    {
                        // If the language path in UISetting selects no node in the string
                        // document, it is replaced with the fallback path and the provider is
                        // refreshed, so bound strings come from a section that exists.
                        var nodes = doc.SelectNodes(uiSetting.Language);
                    
                        if (nodes.Count <= 0)
                        {
                            uiSetting.Language = "LANGUAGE/X409";
                            xdp.XPath = uiSetting.Language;
                            xdp.Refresh();
                        }
                    }
                }

                createMainWindow();
                // The arguments of this start wait in the command file written above; the page
                // they ask for is shown once the main window is up.
                Dispatcher.BeginInvoke(new Action(RalvoNia.MainWindow.ProcessCommandFile));
            }            
        }

        /// <summary>
        /// Reads the stored title, all-in-one and preset settings before the window is built, so
        /// the MainWindow constructor sees the defaults while Icon and Title are set afterwards. If
        /// the storage object cannot be created, the error is logged and all the defaults stay.
        /// </summary>
        private void createMainWindow()
        {
            try
            {
                _RawStorageCtrl = new TorneMex._StorageCtrl() as IStorageCtrl;
            }
            catch (Exception ex)
            {
                Log(ex);
                _RawStorageCtrl = null;
            }

            // Storage key names read through IStorageCtrl; a return value of 0 is taken as
            // success.
            string strZALNORIAAudioCPPVerKey = "Config_HPAudio";
            string strZALNORIAContentPresetNameKey = "Config_NContentPresetName";

            string strZALNORIAAllInOneModeKey = "Config_NAllInOneMode";

            string strZALNORIAContentPresetName = "";
            // Reused as the out value for the icon read and then for the all-in-one read.
            uint uIconValue = 0;

            string strEmpty = "";
            int iResult = 0;

            if (_RawStorageCtrl != null)
            {
                try
                {
                    iResult = _RawStorageCtrl.GetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, strEmpty, strZALNORIAAudioCPPVerKey, out uIconValue);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Each case sets a title and an icon together. Several values share one icon file
                // but get distinct titles. Any value without a case, such as 0 or anything above
                // 13, falls back to the default pair. For example, 11 and 12 both load
                // icon_dts.ico but give different titles.
                if (iResult == 0)
                {
                    switch (uIconValue)
                    {
                        case 1:
                            AppTitle = "Beats Audio Control Panel";
                            strIconPath = @"Pack://application:,,,/HP_Beats.ico";
                            break;
                        case 2:
                            AppTitle = "IXVEVO Audio Control Panel";
                            strIconPath = @"Pack://application:,,,/HP_Premier.ico";
                            break;
                        case 3:
                            AppTitle = "SRS Premium Sound";
                            strIconPath = @"Pack://application:,,,/HP_SRS.ico";
                            break;
                        case 8:
                            AppTitle = "SRS Audio";
                            strIconPath = @"Pack://application:,,,/HP_SRS.ico";
                            break;
                        case 7:
                            AppTitle = "SRS Premium Sound PRO";
                            strIconPath = @"Pack://application:,,,/HP_SRS.ico";
                            break;
                        case 9:
                            AppTitle = "SRS PRO Audio";
                            strIconPath = @"Pack://application:,,,/HP_SRS.ico"; ;
                            break;
                        case 10:
                            AppTitle = "SRS Premium Sound HD";
                            strIconPath = @"Pack://application:,,,/HP_SRS.ico";
                            break;
                        case 11:
                            AppTitle = "DTS Sound";
                            strIconPath = @"Pack://application:,,,/icon_dts.ico";
                            break;
                        case 12:
                            AppTitle = "DTS Sound+";
                            strIconPath = @"Pack://application:,,,/icon_dts.ico";
                            break;
                        case 13:
                            AppTitle = "DTS Studio Sound";
                            strIconPath = @"Pack://application:,,,/icon_dts.ico";
                            break;
						case 4:
                            AppTitle = "Dolby Home Theater v4";
                            strIconPath = @"Pack://application:,,,/DolbyBlue.ico";
                            break;
                        case 6:
                            AppTitle = "Dolby Advanced Audio v2";
                            strIconPath = @"Pack://application:,,,/DolbyBlue.ico";
                            break;
                        case 5:
                            AppTitle = "Beats Audio Control Panel";
                            strIconPath = @"Pack://application:,,,/HP_BeatsNew.ico";
                            break;
                         default:
                            AppTitle = "ZALNORIA Audio Control Panel";
                            strIconPath = @"Pack://application:,,,/PCAudio.ico";
                            break;  
                    }
                    enumAppIcon = (EnumAppIcons)uIconValue;
                }

                try
                {
                    iResult = _RawStorageCtrl.GetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, strEmpty, strZALNORIAAllInOneModeKey, out uIconValue);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // A failed read or a stored 0 leaves all-in-one mode as it was.
                if (iResult == 0 && uIconValue != 0)
                {
                    App.bAllInOneMode = true;
                }

                try
                {
                    iResult = _RawStorageCtrl.GetStorageString(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, strEmpty, strZALNORIAContentPresetNameKey, out strZALNORIAContentPresetName);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                if (iResult == 0 && !string.IsNullOrEmpty(strZALNORIAContentPresetName))
                {
                    App.strZALNORIAContentPresetName = strZALNORIAContentPresetName;
                }

            }

            Window mainWindow = new MainWindow();
            // strIconPath must be a pack URI naming an icon built into the application, or
            // BitmapFrame.Create fails.
            mainWindow.Icon = BitmapFrame.Create(new Uri(strIconPath));
            mainWindow.Title = AppTitle;
            mainWindow.Show();

        }

        /// <summary>
        /// Reads the device enumerator's capture devices, the APOs of each device, two common parts
        /// and the ports in turn, and logs an entry after each read. Any exception stops the rest
        /// without reporting. LogEnd in finally always closes the timing opened by LogStart,
        /// whether the reads succeed or fail.
        /// </summary>
        internal static void InitEngine()
        {
            try
            {
                TimeLogger.LogStart("Init Engine");
                var devices = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CaptureDevices;
                TimeLogger.Log("ObjectProvider.Instance.ZALNORIADeviceEnumerator.CaptureDevices", true);
                foreach (var device in devices)
                {
                    var apos = device.APOs;
                    TimeLogger.Log(string.Format("Apos for device {0}", device.DeviceName), true);
                }

                var sfAPO = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.SFFun;
                TimeLogger.Log("ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.SFFun", true);
                var andreaAPO = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun;
                TimeLogger.Log("ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.andreaFun", true);
                var ports = ObjectProvider.Instance.ZALNORIADeviceEnumerator.Ports;
                TimeLogger.Log("ObjectProvider.Instance.ZALNORIADeviceEnumerator.Ports", true);
            }
            catch (Exception)
            {
            }
            finally
            {
                TimeLogger.LogEnd();
            }
        }
        
        /// <summary>
        /// Reads the .startup file from the OEM folder next to the install, named after this
        /// assembly. Startup stops at the first step that fails, and false is returned: reading
        /// it, loading the startup assembly, creating the GUI entry, building the default
        /// configuration or initialising resources.
        /// </summary>
        private bool LoadStartupSetting()
        {
            // Get the startup assembly
            System.Reflection.Assembly launchAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // GetName().Name has no file extension. For an assembly named Foo in folder Dir\bin,
            // the path becomes Dir\bin\..\OEM\Foo.startup.
            String assemblyName = launchAssembly.GetName().Name;
            String startupPath = Path.Combine(Path.GetDirectoryName(launchAssembly.Location), "..\\OEM\\" + assemblyName + ".startup");

            try
            {
                if (!File.Exists(startupPath))
                {
                    MessageBox.Show("Cannot find .startup file!.");
                    Application.Current.Shutdown(0);
                    return false;
                }

                // Every failure path shows a message, queues Shutdown and returns false, so the
                // caller returns before making the window.
                startupSetting = StartupSetting.FromFile(startupPath);
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Fail to read .startup file!");
                sb.AppendLine(ex.Message);
                MessageBox.Show(sb.ToString());
                Application.Current.Shutdown(0);
                return false;
            }

            try
            {
                // The startup assembly path is taken relative to the folder of the running
                // assembly, not the OEM folder.
                String startupAssemblyPath = Path.Combine(Path.GetDirectoryName(launchAssembly.Location), StartupSetting.StartupAssembly);
                NavigationManager.Instance.StartupAssembly = Assembly.LoadFile(startupAssemblyPath);
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Fail to load startup assembly!");
                sb.AppendLine(ex.Message);
                MessageBox.Show(sb.ToString());
                Application.Current.Shutdown(0);
                return false;
            }

            // Get the IDTGUIEntry implement from the startup assembly
            try
            {
                // Assembly.CreateInstance returns null when the type is not found, and the as cast
                // gives null when the type does not implement IIDTGUIEntry. In both cases the
                // failure appears in the next step as a null reference.
                guiEntry = NavigationManager.Instance.StartupAssembly.CreateInstance(StartupSetting.GUIEntry) as IIDTGUIEntry;
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Fail to find GUI Entry in the startup assembly!");
                sb.AppendLine(ex.Message);
                MessageBox.Show(sb.ToString());
                Application.Current.Shutdown(0);
                return false;
            }
            // Load the default navigation nodes from the startup assembly
            try
            {
                ObjectProvider.Instance.EmbedGUIConfiguration = guiEntry.InitDefaultGUIConfiguration();
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Fail to initlize the defaut navigation collection!");
                sb.AppendLine(ex.Message);
                MessageBox.Show(sb.ToString());
                Application.Current.Shutdown(0);
                return false;
            }

            try
            {
                // Resources from the navigation file were already merged by LoadGUIConfiguration.
                // The embedded set is used only when there is no external configuration or it
                // lists no resources.
                if (ObjectProvider.Instance.ExternalGUIConfiguration == null || ObjectProvider.Instance.ExternalGUIConfiguration.ResourceNodeCollection == null)
                    LoadResources(ObjectProvider.Instance.EmbedGUIConfiguration.ResourceNodeCollection);

                guiEntry.InitResource(Application.Current);
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Fail to init resources of the startup assembly!");
                sb.AppendLine(ex.Message);
                MessageBox.Show(sb.ToString());
                Application.Current.Shutdown(0);
                return false;
            }

            try
            {
                // Splash start and end run back to back, and a failure in either is ignored so it
                // never stops startup.
                guiEntry.BeginSplash();
            }
            catch (Exception ex)
            {
                // Fail to begin splash, will not do anything
            }
            try
            {
                guiEntry.EndSplash();
            }
            catch (Exception ex)
            {
                // Fail to end splash, will not do anything
            }
            return true;
        }

        /// <summary>
        /// Finds the navigation file: first the path stored in the registry, otherwise
        /// ..\OEM\Navigation.xml next to the running assembly. It parses the file into
        /// ExternalGUIConfiguration and merges the resources it lists. A missing file is not an
        /// error; ExternalGUIConfiguration is then left as it was.
        /// </summary>
        private void LoadGUIConfiguration()
        {
            try
            {
                // Get the registry value pointing to the navigation file
                Microsoft.Win32.RegistryKey mapPathKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\ZALNORIA\Config\UI\");
                string mapPath = string.Empty;
                try
                {
                    // If the key does not exist, OpenSubKey returns null and this call throws. The
                    // empty catch then leaves mapPath empty, so the fallback path is used.
                    mapPath = mapPathKey.GetValue("NETGUI_MapPath") as string;
                    mapPathKey.Close();
                }
                catch (Exception ex)
                {
                }

                if (string.IsNullOrEmpty(mapPath))
                {
                    // Cannot find the navigation file in the registry, find it after the startup assembly
                    System.Reflection.Assembly launchAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    String assemblyName = launchAssembly.GetName().Name;

                    mapPath = Path.Combine(Path.GetDirectoryName(launchAssembly.Location), @"..\OEM\Navigation.xml");
                }

                if (!string.IsNullOrEmpty(mapPath))
                {
                    // Allows the stored path to contain environment variables such as
                    // %ProgramFiles%.
                    string realPath = Environment.ExpandEnvironmentVariables(mapPath);

                    if (!string.IsNullOrEmpty(realPath) && File.Exists(realPath))
                    {
                        ObjectProvider.Instance.ExternalGUIConfiguration = GUIConfiguration.FromFile(realPath);
                        LoadResources(ObjectProvider.Instance.ExternalGUIConfiguration.ResourceNodeCollection);

                    }
                }
            }
            catch (Exception ex)
            {
                // A parse or resource failure shows a message and queues a shutdown, but
                // Application_Startup still goes on to LoadStartupSetting afterwards.
                StringBuilder sb = new StringBuilder();
                sb.Append("Fail to load the navigation file!");
                sb.AppendLine(ex.Message);
                MessageBox.Show(sb.ToString());
                Application.Current.Shutdown(0);
                return;
            }
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // e.Handled is left false, so WPF still treats the exception as unhandled after it has
            // been logged.
            Log(e.Exception);
        }

        /// <summary>
        /// Appends a block framed by separator lines to a per-day file under the roaming AppData
        /// NetGUI\Log folder. The block holds the message, stack and source, plus one level of
        /// inner exception. Any failure while logging is caught and ignored, so calling Log never
        /// throws.
        /// </summary>
        public static void Log(Exception ex)
        {
            try
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine("//==========================================================================================//");
                message.AppendLine("Exception Message:");
                message.AppendLine(ex.Message);
                if (!String.IsNullOrEmpty(ex.StackTrace))
                {
                    message.AppendLine("Exception Stack:");
                    message.AppendLine(ex.StackTrace);
                }
                if (!String.IsNullOrEmpty(ex.Source))
                {
                    message.AppendLine("Source:");
                    message.AppendLine(ex.Source);
                }

                if (ex.InnerException != null)
                {
                    message.AppendLine("Inner Exception:");
                    message.AppendLine(ex.InnerException.Message);
                    if (!String.IsNullOrEmpty(ex.InnerException.StackTrace))
                    {
                        message.AppendLine("Inner Exception Stack:");
                        message.AppendLine(ex.InnerException.StackTrace);
                    }
                    if (!String.IsNullOrEmpty(ex.InnerException.Source))
                    {
                        message.AppendLine("Inner Source:");
                        message.AppendLine(ex.InnerException.Source);
                    }
                }

                message.AppendLine("//==========================================================================================//");

                String appDataProviderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                String logPath = Path.Combine(appDataProviderPath, "ZALNORIA\\NetGUI\\Log");
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                DateTime current = DateTime.Now.Date;
                // The month and day are not zero-padded, so a single-digit month or day gives a
                // shorter file name. Every entry from the same day goes to the same file.
                String logFileName = current.Year + "_" + current.Month + "_" + current.Day;
                String logFilePath = Path.Combine(logPath, logFileName + ".log");
                if (!File.Exists(logFilePath))
                {
                    FileStream stream = File.Create(logFilePath);
                    stream.Close();
                }
                File.AppendAllText(logFilePath, message.ToString());
            }
            catch (Exception ex2)
            {
            }
            finally
            {
                
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {

        }

        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {

        }

        /// <summary>
        /// Merges resource dictionaries in collection order, so a later node overrides an earlier
        /// one for duplicate keys. A null collection does nothing.
        /// </summary>
        private void LoadResources(ResourceNodeCollection nodeCollection)
        {
            if (nodeCollection == null) return;
            foreach (ResourceNode node in nodeCollection)
            {
                if (node is EmbedResourceNode)
                {
                    EmbedResourceNode embedNode = node as EmbedResourceNode;
                    GUIHelper.LoadResource(string.Format(@"pack://application:,,,/{0};component/{1}", embedNode.AssemblyName, embedNode.FileName));
                }
                else if (node is ExternalResourceNode)
                {
                    ExternalResourceNode eNode = node as ExternalResourceNode;
                    // LoadXaml's result is cast with as, so content that is not a
                    // ResourceDictionary becomes null before it is added.
                    ResourceDictionary temp = NavigationManager.Instance.LoadXaml(eNode.FilePath, eNode.PathKind) as ResourceDictionary;
                    Application.Current.Resources.MergedDictionaries.Add(temp);
                }
            }
        }
    }
}
