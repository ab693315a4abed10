/*
 * Builds a message window owned by the given parent, with its text bound to a localized string id,
 * and reports which button closed it through RetrunVal. Info popups hide Cancel and leave only OK.
 * OK sets the result to true and Cancel sets it to false. Closing the window any other way keeps
 * the initial true.
 */
namespace RalvoNia.HP
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for ZALNORIAGenericInfoPopUp.xaml
    /// </summary>
    public partial class ZALNORIAGenericInfoPopUp : Window
    {
        public bool RetrunVal
        {
            get { return bRet; }
        }

        bool bRet = true;
        PopupDialogType PopupType;

        public ZALNORIAGenericInfoPopUp(Window parentwnd, string messageIDS, PopupDialogType type)
        {
            this.InitializeComponent();

            this.Owner = parentwnd;
            // With a null or empty id no binding is set, so the text block keeps whatever it
            // already shows.
            if (!string.IsNullOrEmpty(messageIDS))
            {
                textblockWarningInfo.SetBinding(TextBlock.TextProperty, BindingHelper.Instance.CreateStringBinding(messageIDS));
            }

            PopupType = type;
            if (type == PopupDialogType.Info)
            {
                Button_Cancel.Visibility = Visibility.Collapsed;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            this.bRet = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.bRet = false;
            this.Close();
        }
    }
}
