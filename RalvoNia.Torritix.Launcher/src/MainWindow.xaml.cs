/*
 * Shows a small popup near the bottom right of the work area that slides upward. The popup lists
 * headphone and speaker choices for the device and jack port given on the command line, and pushes
 * the chosen one to whichever audio effect object is available. Window_Loaded parses the App
 * arguments, builds the list through InitDevTypeList and addDevTypeItem, hooks window messages and
 * starts the slide animation. When the animation ends, a timer shuts the application down after 15
 * seconds. A WM_APP + 2 message from a later instance replaces the device and port, rebuilds the
 * list and restarts the timer at 10 seconds. Opening the control panel also exits.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Timers;

using Microsoft.Win32;

namespace RalvoNia.Torritix.Launcher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created only by InitTray; Window_Closing checks it for null before disposing it.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private HwndSource hwndSource;
        /// <summary>
        /// Set only by close_Click and exit_Click. While it is false, Window_Closing cancels every
        /// close request.
        /// </summary>
        private bool closed = false;
        /// <summary>
        /// Device handle and jack port ID being shown, with 0 meaning none. Both are set from the
        /// command line in Window_Loaded and replaced by HwndSourceHook.
        /// </summary>
        private int devHandle = 0;
        /// <summary>
        /// Type whose list item gets selected as items are added. It comes from the matched port
        /// and is updated by list selection.
        /// </summary>
        TorneMex.EIDTDeviceType curDeviceType = TorneMex.EIDTDeviceType.DEVICEPART_RENDER;
        /// <summary>
        /// Render device whose handle matched devHandle; when set, its DeviceID is passed to the
        /// control panel. A later lookup that finds nothing leaves the previous match in place.
        /// </summary>
        private TorneMex.ZALNORIADevice device = null;
        private UInt32 portID = 0;
        /// <summary>
        /// Window_Loaded sets at most one of these two. The selection handler prefers maxxAudio,
        /// and with neither set a selection changes no output mode.
        /// </summary>
        private TorneMex.IDTAPOMaxxAudio maxxAudio = null;
        private TorneMex.IDTAPOSRS SRSAPO = null;

        /// <summary>
        /// System icon height, read once. The values 40 and 48 select larger left and upward
        /// offsets here and in getRealBottom; other sizes use none.
        /// </summary>
        private int iconHeight;

        /// <summary>
        /// One shared converter instance, exposed through a static property.
        /// </summary>
        private static SelectedDeviceConverter selectedDeviceConverter = new SelectedDeviceConverter();
        public static SelectedDeviceConverter SelectedDeviceConverter
        {
            get
            {
                return selectedDeviceConverter;
            }
        }

        public MainWindow()
        {
            InitializeComponent();

            // Needed so a second process can find this window by title and post its device and
            // port to it.
            this.Title = App.strMainWindowTitle;

            iconHeight = System.Windows.Forms.SystemInformation.IconSize.Height;

            // Example: with a working-area right edge of 1920, Width 300 and icon height 32, Left
            // = 1920 - 300 - 5 = 1615. Icon height 40 moves it a further 390 left.
            if (iconHeight == 40)
            {
                this.Left = System.Windows.Forms.SystemInformation.WorkingArea.Right - this.Width - 5.0 - 390.0;
            }
            else if (iconHeight == 48)
            {
                this.Left = System.Windows.Forms.SystemInformation.WorkingArea.Right - this.Width - 5.0 - 640.0;
            }
            else
            {
                this.Left = System.Windows.Forms.SystemInformation.WorkingArea.Right - this.Width - 5.0;
            }

            // Starts 50 units below the line the slide animation begins from.
            this.Top = getRealBottom() + 50;

            // Each label keeps its XAML text when the lookup returns empty.
            string str = App.LoadString("IDS_NETGUI_DEVICE_NOTIFICATION");
            if (!string.IsNullOrEmpty(str))
                textDevNotify.Text = str;

            str = App.LoadString("IDS_JACK_PLUGGED");
            if (!string.IsNullOrEmpty(str))
                textJackPlugged.Text = str;

            str = App.LoadString("IDS_SYSTRAY_LAUNCH_CPL");
            if (!string.IsNullOrEmpty(str))
                openTorritixAudio.Content = str;

            str = App.LoadString("IDS_NETGUI_DEVICE_NOTIFICATION_DES");
            if (!string.IsNullOrEmpty(str))
                checkboxDeviceNotifyDes.Text = str;
        }

        /// <summary>
        /// Returns the working-area bottom, raised by 210 for 40-pixel icons or 340 for 48-pixel
        /// icons; for example, bottom 1040 with 48-pixel icons gives 700. The result is both the
        /// animation's start and the base for its end.
        /// </summary>
        private int getRealBottom()
        {
            int realBottom;

            realBottom = System.Windows.Forms.SystemInformation.WorkingArea.Bottom;
            if (iconHeight == 40)
            {
                realBottom = System.Windows.Forms.SystemInformation.WorkingArea.Bottom - 210;
            }
            else if (iconHeight == 48)
            {
                realBottom = System.Windows.Forms.SystemInformation.WorkingArea.Bottom - 340;
            }

            return realBottom;
        }

        /// <summary>
        /// Hides the window and adds a tray icon. Its double-click and Open item show the window
        /// again, and its Exit item sets closed before closing.
        /// </summary>
        private void InitTray()
        {
            this.Visibility = System.Windows.Visibility.Hidden;

            notifyIcon = new System.Windows.Forms.NotifyIcon();

            notifyIcon.Text = "Torritix Audio By Exemplar";
            notifyIcon.Icon = Properties.Resources.PCAudio;
            notifyIcon.Visible = true;

            notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(notifyIcon_MouseClick);
            notifyIcon.DoubleClick += new System.EventHandler(notifyIcon_DoubleClick);

            System.Windows.Forms.MenuItem openMenuItem = new System.Windows.Forms.MenuItem("Open");
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.MenuItem exitMenuItem = new System.Windows.Forms.MenuItem("Exit");

            openMenuItem.Click += new EventHandler(open_Click);
            exitMenuItem.Click += new EventHandler(exit_Click);

            System.Windows.Forms.MenuItem[] mainMenu = new System.Windows.Forms.MenuItem[] { openMenuItem, exitMenuItem };
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(mainMenu);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Setting closed first makes Window_Closing allow the close instead of cancelling it.
        /// </summary>
        private void close_Click(object sender, RoutedEventArgs e)
        {
            closed = true;
            this.Close();
        }

        /// <summary>
        /// Starts the executable that sits next to this assembly, passing the matched device's ID
        /// as its argument when a device was found. It then shuts this application down.
        /// </summary>
        private void openTorritixAudio_Click(object sender, RoutedEventArgs e)
        {
            // Setto CPL path and cmd line
            Assembly curAssembly = Assembly.GetExecutingAssembly();
            string strCPLPath = System.IO.Path.Combine(Path.GetDirectoryName(curAssembly.Location), "IDTNGUI.exe");

            if (device != null)
                Process.Start(strCPLPath, device.DeviceID);
            else
                Process.Start(strCPLPath);

            Application.Current.Shutdown();
        }

        /// <summary>
        /// Runs its setup in a fixed order: choose the effect object, parse arguments, build the
        /// list, bind the notify checkbox, hook window messages, then animate.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Check which Audio program is enabled
                maxxAudio = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.WavesFun;
                if (maxxAudio == null)
                {
                    SRSAPO = ObjectProvider.Instance.ZALNORIADeviceEnumerator.CommonParts.SRSFun;
                    if (SRSAPO != null)
                    {
                        // Starts in speaker mode, the same mode setSRSOutMode gives for
                        // curDeviceType's initial render value.
                        SRSAPO.SRSPlatform = TorneMex.eSRSPlatform.Speaker;
                    }
                }

                // Anylizer command line argment
                if (App.deviceId != string.Empty)
                {
                    devHandle = Convert.ToInt32(App.deviceId);
                }

                if (App.portId != string.Empty)
                {
                    portID = Convert.ToUInt32(App.portId);
                }
            }
            catch (Exception)
            { }

            InitDevTypeList();

            try
            {
                // Ties the checkbox's checked state to the PopupEventDialog property of the shared
                // settings object. Any failure leaves the checkbox unbound.
                Binding bindingDetection = new Binding();
                bindingDetection.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator.AdvSettings;
                bindingDetection.Path = new PropertyPath("PopupEventDialog");
                checkboxDeviceNotify.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, bindingDetection);
            }
            catch (Exception)
            { }

            // Get this window's handle  
            WindowInteropHelper helper = new WindowInteropHelper(this);
            hwndSource = HwndSource.FromHwnd(helper.Handle);

            // Lets this window receive the WM_APP + 2 message that App posts from a second
            // instance.
            hwndSource.AddHook(new HwndSourceHook(this.HwndSourceHook));

            Trace.WriteLine("CYROREX: MainWindow created, handle=" + helper.Handle.ToString());

            DoubleAnimation anim = new DoubleAnimation();
            anim.Completed += new EventHandler(OnAnimationCompleted);

            // Slides Top from the realBottom line up by the window height plus 5 over 500 ms, for
            // example from 1040 to 735 for Height 300. The auto-hide timer starts only when this
            // completes.
            anim.From = getRealBottom();
            anim.To = getRealBottom() - this.Height - 5;
            // Set duration  
            anim.Duration = new Duration(TimeSpan.FromMilliseconds(500));
            this.BeginAnimation(MainWindow.TopProperty, anim);
        }

        /// <summary>
        /// Rebuilds the list from devHandle and portID, and only clears it when devHandle is 0.
        /// With both device and port matched, it adds headphones then speakers and selects the
        /// port's current type. With the device matched but not the port, both items are enabled
        /// under the front label. With no device match, both items are disabled.
        /// </summary>
        private void InitDevTypeList()
        {
            bool bFound = false;
            bool bFoundPort = false;
            TorneMex.ZALNORIAPort currentPort = null;
            this.deviceListBox.Items.Clear();

            if (devHandle != 0)
            {
                for (int index = 0; index < ObjectProvider.Instance.ZALNORIADeviceEnumerator.RenderDevices.Count; index++)
                {
                    if (ObjectProvider.Instance.ZALNORIADeviceEnumerator.RenderDevices[index].DeviceHandle == devHandle)
                    {
                        device = ObjectProvider.Instance.ZALNORIADeviceEnumerator.RenderDevices[index];
                        bFound = true;

                        // A null or empty port list leaves bFoundPort false, which leads to the
                        // enabled default pair.
                        if (device.PortList != null && device.PortList.Count > 0)
                        {
                            foreach (TorneMex.ZALNORIAPort port in device.PortList)
                            {
                                if (port.ID == portID)
                                {
                                    bFoundPort = true;
                                    currentPort = port;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }


                if (bFound)
                {
                    if (bFoundPort && currentPort != null)
                    {
                        curDeviceType = currentPort.DeviceType;

                        byte sbFirstJack = 0;
                        // Headphones are added enabled only when the device's selected speaker
                        // config is 0; otherwise the item is added disabled.
                        if (device.SpeakerConfig.SelectedConfig == 0)
                            sbFirstJack = 1;

                        addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE, currentPort.JackSequence, sbFirstJack != 0);

                        bool bSpeakerExist = false;

                        // The speaker item takes the port's jack sequence if the port can be a
                        // render or unknown device. Otherwise it gets sequence 15, which falls to
                        // the generic speakers label in addDevTypeItem.
                        foreach (TorneMex.EIDTDeviceType type in currentPort.PossibleDeviceTypes)
                        {
                            if (type == TorneMex.EIDTDeviceType.DEVICEPART_RENDER || type == TorneMex.EIDTDeviceType.DEVICEPART_UNKNOWN)
                            {
                                addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_RENDER, currentPort.JackSequence, true);
                                bSpeakerExist = true;
                                break;
                            }
                        }

                        if (!bSpeakerExist)
                        {
                            addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_RENDER, 15, true);
                            bSpeakerExist = true;
                        }
                    }
                    else
                    {
                        addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE, 0, true);
                        addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_RENDER, 0, true);
                    }
                }
                else
                {
                    addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE, 0, false);
                    addDevTypeItem(TorneMex.EIDTDeviceType.DEVICEPART_RENDER, 0, false);
                }
            }
        }

        /// <summary>
        /// A failure to start the timer is swallowed, leaving the popup up until it is shut down
        /// another way.
        /// </summary>
        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            try
            {
                StartAutoHideTimer();
            }
            catch (Exception)
            { }
        }

        private void notifyIcon_MouseClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both the tray double-click and the Open item only make the window visible again; neither
        /// rebuilds the list.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Visible;
        }

        private void open_Click(object sender, EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Visible;
        }

        private void exit_Click(object sender, EventArgs e)
        {
            closed = true;
            this.Close();
        }

        /// <summary>
        /// Cancels every close not preceded by closed = true. On a real close it disposes the tray
        /// icon if one was created.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !closed;

            if (closed)
            {
                if (notifyIcon != null)
                    notifyIcon.Dispose();
            }
        }

        private System.Timers.Timer autoHideTimer;

        /// <summary>
        /// Creates the 15-second timer on the first call and starts it; a later call only restarts
        /// the existing timer.
        /// </summary>
        private void StartAutoHideTimer()
        {
            if (autoHideTimer == null)
            {
                autoHideTimer = new System.Timers.Timer();
                autoHideTimer.Interval = 15000;
                autoHideTimer.Elapsed += new ElapsedEventHandler(OnAutoHideTimer_Elapsed);
                autoHideTimer.Enabled = true;
            }

            autoHideTimer.Start();
        }

        private delegate void AutoHideDelegate();

        /// <summary>
        /// System.Timers raises Elapsed on a pool thread, so the work is marshalled to the window's
        /// thread, where the timer field is cleared and the application shut down.
        /// </summary>
        private void OnAutoHideTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                   new AutoHideDelegate(SafeAutoHide));
        }

        /// <summary>
        /// Disposes and clears the timer before shutting down. HwndSourceHook tests the field for
        /// null, so a message arriving afterwards does not restart it.
        /// </summary>
        private void SafeAutoHide()
        {
            try
            {
                autoHideTimer.Stop();
                autoHideTimer.Dispose();
                autoHideTimer = null;

                Application.Current.Shutdown();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds at most one speaker item and one headphone item. A new item is skipped when an
        /// existing item's Tag converts to the number checked in its branch: 1 for speakers, 2 for
        /// headphones. Speaker labels follow the jack sequence: 0 and 3 share the front label, and
        /// anything above 4 gets the generic label. Each label falls back to fixed English text
        /// when the lookup is empty.
        /// </summary>
        private void addDevTypeItem(TorneMex.EIDTDeviceType devType, byte seq, bool bEnabled)
        {
            System.Windows.Controls.ListBoxItem newItem = null;
            int index = -1;
            string strValue = string.Empty;

            switch(devType)
            {
                case TorneMex.EIDTDeviceType.DEVICEPART_UNKNOWN:
                case TorneMex.EIDTDeviceType.DEVICEPART_RENDER:
                    if (deviceListBox.Items.Count > 0)
                    {
                        bool bItemExist = false;
                        foreach(object uiItem in deviceListBox.Items)
                        {
                            if (uiItem is System.Windows.Controls.ListBoxItem)
                            {
                                UInt32 uItemType = Convert.ToUInt32(((System.Windows.Controls.ListBoxItem)uiItem).Tag);
                                if (1 == uItemType)
                                {
                                    bItemExist = true;
                                    break;
                                }
                            }
                        }

                        if (bItemExist)
                            break;
                    }

                    newItem = new System.Windows.Controls.ListBoxItem();

                    switch (seq)
                    {
                        case 0:
                            strValue = App.LoadString("IDS_JACK_FRONT");
                            if (!string.IsNullOrEmpty(strValue))
                                newItem.Content = strValue;
                            else
                                newItem.Content = "Front Speaker";
                            break;

                        case 1:
                            strValue = App.LoadString("IDS_JACK_CENTER");
                            if (!string.IsNullOrEmpty(strValue))
                                newItem.Content = strValue;
                            else
                                newItem.Content = "Center/LEF Speaker";
                            break;

                        case 2:
                            strValue = App.LoadString("IDS_JACK_REAR");
                            if (!string.IsNullOrEmpty(strValue))
                                newItem.Content = strValue;
                            else
                                newItem.Content = "Rear Speaker";
                            break;

                        case 3:
                            strValue = App.LoadString("IDS_JACK_FRONT");
                            if (!string.IsNullOrEmpty(strValue))
                                newItem.Content = strValue;
                            else
                                newItem.Content = "Front Speaker";
                            break;

                        case 4:
                            strValue = App.LoadString("IDS_JACK_SIDE");
                            if (!string.IsNullOrEmpty(strValue))
                                newItem.Content = strValue;
                            else
                                newItem.Content = "Side Speaker";
                            break;

                        default:
                            strValue = App.LoadString("IDS_SPEAKER_BOX");
                            if (!string.IsNullOrEmpty(strValue))
                                newItem.Content = strValue;
                            else
                                newItem.Content = "Speakers";
                            break;
                    }

                    newItem.IsEnabled = bEnabled;
                    // Unknown-type requests are stored with the render Tag, so every item carries
                    // either the render or the headphone Tag.
                    newItem.Tag = TorneMex.EIDTDeviceType.DEVICEPART_RENDER;

                    index = deviceListBox.Items.Add(newItem);

                    break;

                case TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE:

                    if (deviceListBox.Items.Count > 0)
                    {
                        bool bItemExist = false;
                        foreach (object uiItem in deviceListBox.Items)
                        {
                            if (uiItem is System.Windows.Controls.ListBoxItem)
                            {
                                UInt32 uItemType = Convert.ToUInt32(((System.Windows.Controls.ListBoxItem)uiItem).Tag);
                                if (2 == uItemType)
                                {
                                    bItemExist = true;
                                    break;
                                }
                            }
                        }

                        if (bItemExist)
                            break;
                    }

                    newItem = new System.Windows.Controls.ListBoxItem();

                    strValue = App.LoadString("IDS_JACK_HP");
                    if (!string.IsNullOrEmpty(strValue))
                        newItem.Content = strValue;
                    else
                        newItem.Content = "Headphones";

                    newItem.IsEnabled = bEnabled;
                    newItem.Tag = TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE;

                    index = deviceListBox.Items.Add(newItem);

                    break;
            }

            // index stays -1 when the item was skipped as a duplicate, so the selection is left as
            // it was.
            if (curDeviceType == devType && index >= 0)
            {
                deviceListBox.SelectedIndex = index;
            }

        }

        /// <summary>
        /// Copies the selected item's Tag into curDeviceType, then pushes it to the effect object
        /// chosen in Window_Loaded, with maxxAudio taking precedence.
        /// </summary>
        private void deviceListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (deviceListBox.SelectedItem != null && deviceListBox.SelectedItem is System.Windows.Controls.ListBoxItem)
            {
                System.Windows.Controls.ListBoxItem selectItem = (System.Windows.Controls.ListBoxItem)deviceListBox.SelectedItem;
                this.curDeviceType = (TorneMex.EIDTDeviceType)selectItem.Tag;

                if (maxxAudio != null)
                {
                    setMaxxAudioOutMode();
                }
                else if (SRSAPO != null)
                {
                    setSRSOutMode();
                }

            }
        }

        private TorneMex.Interfaces.IStorageCtrl _RawStorageCtrl;

        /** access to the storage, not disposable */
        private TorneMex.Interfaces.IStorageCtrl _StorageCtrl
        {
            get
            {
                if (this._RawStorageCtrl == null)
                {
                    this._RawStorageCtrl = new TorneMex._StorageCtrl() as TorneMex.Interfaces.IStorageCtrl;
                }

                return this._RawStorageCtrl;
            }
        }

        /// <summary>
        /// Reads the stored mode for the current type, under the key Headphone or Speaker in a
        /// fixed section, and applies it as OutputMode. For any other type nothing is read and mode
        /// 1 is applied.
        /// </summary>
        private void setMaxxAudioOutMode()
        {
            if (maxxAudio == null)
                return;

            string strDevType = "Speaker";
            string strSection = @"WAVES";
            UInt32 uModeValue = 1;

            switch(curDeviceType)
            {
                case TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE:
                    strDevType = "Headphone";
                    uModeValue = 1;
                    _StorageCtrl.GetStorageInteger(TorneMex.Interfaces.ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG,
                                                      TorneMex.Interfaces.ZALNORIA_EApp.ZALNORIA_eApp_UI,
                                                      strSection,
                                                      strDevType,
                                                      out uModeValue);
                    break;

                case TorneMex.EIDTDeviceType.DEVICEPART_RENDER:
                    strDevType = "Speaker";
                    uModeValue = 2;
                    _StorageCtrl.GetStorageInteger(TorneMex.Interfaces.ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG,
                                                      TorneMex.Interfaces.ZALNORIA_EApp.ZALNORIA_eApp_UI,
                                                      strSection,
                                                      strDevType,
                                                      out uModeValue);
                    break;
            };

            maxxAudio.OutputMode = (int)uModeValue;
        }

        /// <summary>
        /// Maps headphones to the Headphone platform and every other type to Speaker, stores the
        /// result as the popup speaker mode, then calls SyncSRS.
        /// </summary>
        private void setSRSOutMode()
        {
            if (SRSAPO == null)
                return;

            int devOutType = (int)TorneMex.eSRSPlatform.Speaker;

            switch (curDeviceType)
            {
                case TorneMex.EIDTDeviceType.DEVICEPART_HEADPHONE:
                    devOutType = (int)TorneMex.eSRSPlatform.Headphone;
                    break;

                case TorneMex.EIDTDeviceType.DEVICEPART_RENDER:
                    devOutType = (int)TorneMex.eSRSPlatform.Speaker;
                    break;
            };

            SRSAPO.SpkModeForPopupWin = devOutType;
            SRSAPO.SyncSRS();
        }

        // Win32.   
        internal const int WM_APP = 0x8000;

        /// <summary>
        /// Handles only WM_APP + 2, whose wParam and lParam carry the device handle and port sent
        /// by a second instance. A message with either value 0 is ignored and left unhandled.
        /// Otherwise the list is rebuilt for the new pair and, if the auto-hide timer already
        /// exists, it restarts at 10 seconds. Before the slide animation completes there is no
        /// timer yet, so the later start uses 15 seconds. Every call returns zero.
        /// </summary>
        private IntPtr HwndSourceHook(IntPtr hwnd, int msg,
                                              IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_APP + 2)
            {
                int devHandle = (int)wParam;
                UInt32 portId = (uint)(int)lParam;

                Trace.WriteLine("CYROREX: HwndSourceHook mainwindow recieved message. nDev=" + devHandle.ToString() + " uPort=" + portId.ToString());

                if (devHandle != 0 && portId != 0)
                {
                    this.devHandle = devHandle;
                    this.portID = portId;

                    InitDevTypeList();
                    handled = true;

                    if (autoHideTimer != null)
                    {
                        autoHideTimer.Stop();
                        autoHideTimer.Interval = 10000;
                        // Subscribed once only, however many messages arrive.
                        autoHideTimer.Elapsed -= new ElapsedEventHandler(OnAutoHideTimer_Elapsed);
                        autoHideTimer.Elapsed += new ElapsedEventHandler(OnAutoHideTimer_Elapsed);
                        autoHideTimer.Enabled = true;
                        autoHideTimer.Start();
                    }
                }
            }

            return IntPtr.Zero;
        }
    }

    /// <summary>
    /// Returns true when the bound value's string form equals the device argument App received; for
    /// example 1234 matches "1234". An empty argument matches a null or empty value. ConvertBack
    /// always throws, so it works one way only.
    /// </summary>
    [ValueConversion(typeof(string), typeof(bool))]
    public class SelectedDeviceConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string curHandle = System.Convert.ToString(value);
            string paramHandle = App.deviceId;

            if (curHandle == paramHandle)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
