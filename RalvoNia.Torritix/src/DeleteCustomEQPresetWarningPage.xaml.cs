using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using System.Xml;

namespace RalvoNia.Torritix
{
    /// <summary>
    /// Interaction logic for DeleteCustomEQPresetWarningPage.xaml
    /// </summary>
    public partial class DeleteCustomEQPresetWarningPage : Window
    {
        /// <summary>
        /// Write-only. Set it before the window loads, because Window_Loaded copies it into the
        /// text once and later changes are not shown.
        /// </summary>
        internal string PresetName
        {
            set { presetName = value; }
        }

        private string presetName = string.Empty;

        public DeleteCustomEQPresetWarningPage()
        {
            this.InitializeComponent();

            // update content according to resource string
            XmlDocument strings = ObjectProvider.Instance.StringProvider.Document;

            if (strings != null)
            {
                // The language setting is used as an XPath expression, and only the first match is
                // read. If the document, language node or prompt entry is missing, the prompt
                // stays blank.
                XmlNodeList nodes = strings.SelectNodes(App.UISetting.Language);
                if (nodes.Count > 0)
                {
                    // show text
                    XmlNode e = nodes[0].SelectSingleNode("IDS_NETGUI_DEL_PROMPT");
                    if (e != null)
                    {
                        promptText.Text = e.FirstChild.InnerText;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the yesBtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void yesBtn_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult can only be set on a window opened with ShowDialog, and that call then
            // returns true.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.presetNameTextBlock.Text = presetName;
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With WindowStyle None there is no title bar, so dragging anywhere on the window
            // moves it.
            this.DragMove();
        }

        /// <summary>
        /// Handles the Click event of the close control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void close_Click(object sender, RoutedEventArgs e)
        {
            // No DialogResult is set, so ShowDialog returns false, the same as No.
            this.Close();
        }
    }
}
