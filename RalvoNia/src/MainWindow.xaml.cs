using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using ZALNORIAAudioUtility;

namespace RalvoNia
{
    /// <summary>
    /// The panel's borderless main window: it shows the skin's "StartupPage" layout, and takes
    /// the arguments of a second start (WM_APP_NOTIFY) from the command file App wrote.
    /// </summary>
    public partial class MainWindow : Window
    {
        private const int WM_APP_NOTIFY = 0x8001;

        public MainWindow()
        {
            InitializeComponent();
            FlowDirection = App.FlowDir;
            layoutHost.Content = NavigationManager.Instance.GetNavigationObject("StartupPage");
        }

        public void MinimizeWindow()
        {
            WindowState = WindowState.Minimized;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_APP_NOTIFY)
            {
                ProcessCommandFile();
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Shows the page the last start asked for. The file goes once it is read, so arguments
        /// that were handled are not replayed.
        /// </summary>
        internal static void ProcessCommandFile()
        {
            string cmdFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZALNORIA\\NetGUI\\Cmd\\NetGUI.cmd");
            try
            {
                // A start without arguments writes no file.
                if (File.Exists(cmdFilePath) && App.GUIEntry != null)
                {
                    string[] args = Serializer.XmlDeserialize<string[]>(cmdFilePath);
                    File.Delete(cmdFilePath);
                    App.GUIEntry.ProcessCommandLine(args);
                }
            }
            catch (Exception ex)
            {
                App.Log(ex);
            }
        }
    }
}
