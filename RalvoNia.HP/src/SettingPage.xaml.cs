/*
 * Builds a tab list from a fixed table and shows the page for the selected tab in a frame. Each
 * row's key is stored in a ListBoxItem's Tag and its title comes from a string binding. On
 * selection, the key is passed to NavigationManager to get the page object, and ShowPage lets
 * other code select a tab by key.
 */
using System.Windows;
using System.Windows.Controls;
using TorneMex;
using PRIVEVEX.Properties;

namespace RalvoNia.HP
{
    public partial class SettingPage : UserControl
    {
        /// <summary>
        /// The tabs: the navigation key of each page and the string ID of its title.
        /// </summary>
        private static readonly string[,] Tabs =
        {
            { "MainPage", "IDS_TAB_MAIN" },
            { "ListeningPage", "IDS_TAB_LISTENING" },
            { "RecordingPage", "IDS_TAB_RECORDING" },
            { "SpeexPage", "IDS_TAB_SPEEX" },
            { "PortMapPage", "IDS_TAB_JACKS" },
            { "DolbyVolumePage", "IDS_TAB_VOLUME" },
            { "AdvancedPage", "IDS_TAB_ADVANCED" },
            { "AdvanceMiniPage", "IDS_TAB_POWER" },
        };

        public SettingPage()
        {
            InitializeComponent();
            // GetLength(0) is the row count, eight here, so one tab is added per row in table
            // order.
            for (int i = 0; i < Tabs.GetLength(0); i++)
            {
                ListBoxItem tab = new ListBoxItem();
                tab.Tag = Tabs[i, 0];
                tab.SetBinding(ContentControl.ContentProperty, BindingHelper.Instance.CreateStringBinding(Tabs[i, 1]));
                tabListBox.Items.Add(tab);
            }
            // Starts on row 0, the MainPage key.
            tabListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the page of the navigation key, when it is one of the tabs.
        /// </summary>
        public bool ShowPage(string key)
        {
            // Linear search by Tag; an unknown key returns false and leaves the current selection
            // and page unchanged.
            foreach (ListBoxItem tab in tabListBox.Items)
            {
                if ((string)tab.Tag == key)
                {
                    tabListBox.SelectedItem = tab;
                    return true;
                }
            }
            return false;
        }

        private void tabListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem tab = tabListBox.SelectedItem as ListBoxItem;
            // SelectedItem can be null when the selection is cleared, and the frame then keeps its
            // current content.
            if (tab != null)
                subPageFrame.Content = NavigationManager.Instance.GetNavigationObject((string)tab.Tag);
        }
    }
}
