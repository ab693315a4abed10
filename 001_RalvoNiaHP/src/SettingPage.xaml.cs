using System.Windows;
using System.Windows.Controls;
using PRIVEVEX.Manager;
using TorneMex;
using PRIVEVEX.Properties;

namespace RalvoNia.HP
{
    public partial class SettingPage : UserControl
    {
        /// <summary>
        /// Hosts a tab list next to a frame whose navigation UI is hidden.
        /// </summary>
        public SettingPage()
        {
            InitializeComponent();
        }

        private void tabListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
