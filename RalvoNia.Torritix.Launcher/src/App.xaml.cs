/*
 * Runs startup for a single-instance popup. It keeps the device and port arguments. If another
 * process with this name is running, it posts them to that process's window and exits. Otherwise
 * it applies a language ID read from the registry. LoadString turns a resource key into localized
 * text through a native buffer call.
 */
using System;
using System.Data;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;

namespace RalvoNia.Torritix.Launcher
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Used as the main window's title and as the title a second process searches for, so both
        /// uses must match.
        /// </summary>
        public static string strMainWindowTitle = "CYROREXMainWindow";
        /// <summary>
        /// Raw first and second command-line arguments. They stay empty when absent, and MainWindow
        /// treats empty as no device or port.
        /// </summary>
        public static string deviceId = string.Empty;
        public static string portId = string.Empty;

        /// <summary>
        /// Returns an empty string for a null key or on any failure. The key is passed as UTF-16
        /// bytes. The reply is read from a 256-byte UTF-16 buffer, so it holds at most 128
        /// characters, and it is cut at its first null character.
        /// </summary>
        public static string LoadString(string strKey)
        {
            string strValue = "";
            byte[] byStr = new byte[256];
            if (strKey == null)
                return strValue;

            try
            {
                byte[] keyStr = System.Text.Encoding.Unicode.GetBytes(strKey.ToCharArray());

                IDTSTLangAPI.STLangInterface.STLocalizeBuffer(keyStr, byStr, byStr.Length);

                strValue = System.Text.Encoding.Unicode.GetString(byStr);
                int index = strValue.IndexOf('\0');
                strValue = strValue.Remove(index);

            }
            catch (Exception)
            { }

            return strValue;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Analiser the Command line argument
            if (e.Args != null && e.Args.Length > 0)
            {
                deviceId = e.Args[0];
                if (e.Args.Length > 1)
                    portId = e.Args[1];
            }

            // Check if we are not the first process
            Process curCopy = Process.GetCurrentProcess();

            // The list includes this process, so a length above 1 means another instance is
            // running.
            Process[] p = Process.GetProcessesByName(curCopy.ProcessName);
            if (p.Length > 1)
            {
                int curDevHandle = 0;
                int curPortId = 0;

                try
                {
                    // With a missing or non-numeric argument the value stays 0, and the running
                    // window ignores any message whose device or port is 0.
                    curDevHandle = Convert.ToInt32(deviceId);
                    curPortId = Convert.ToInt16(portId);

                    // send message to the other process and shutdown myself

                    Trace.WriteLine("CYROREX: Application_Startup process already exists.");
                }
                catch (Exception)
                {
                }

                foreach (Process pro in p)
                {

                    if (pro.Id != curCopy.Id)
                    {
                        IntPtr hwndHandle = Win32API.getMainProcessWindow(pro.Id, strMainWindowTitle);

                        if (hwndHandle != IntPtr.Zero)
                        {
                            Trace.WriteLine("CYROREX: Application_Startup send message to the process already exists. hwndHandle" + hwndHandle.ToString());

                            // wParam carries the device handle and lParam the port.
                            // MainWindow.HwndSourceHook reads both back.
                            Win32API.PostMessage(hwndHandle, RalvoNia.Torritix.Launcher.MainWindow.WM_APP + 2, new IntPtr(curDevHandle), new IntPtr(curPortId));
                            Win32API.SetForegroundWindow(hwndHandle);

                            Win32API.SetWindowPos(hwndHandle, new IntPtr(-2), 0, 0, 0, 0, 3);
                        }
                    }

                }

                // This duplicate exits after forwarding.
                Current.Shutdown();
            }
            else
            {
                //set language ID by system registry
                object langID = null;
                // A missing key or value leaves langID null, so no language ID is set.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\ZALNORIA\Config\Shared\");
               
                try
                {
                    if (key != null)
                    {
                        langID = key.GetValue("Config_Lang");
                        key.Close();
                    }
                }
                catch (Exception)
                { }

                if (langID != null)
                {
                    Int16 lang = Convert.ToInt16(langID);
                    try
                    {
                        IDTSTLangAPI.STLangInterface.STLocalizeSetLangID(lang);
                    }
                    catch (Exception)
                    { }
                }
            }
        }



    }
}
