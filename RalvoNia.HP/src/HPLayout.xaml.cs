/*
 * Acts as the main window's layout. Construction sets the flow direction from the app, then asks
 * the navigation manager for every default navigation object except the startup page, then builds
 * the XAML and sets the window title. Once loaded, the working frame is filled with the content
 * its key selects. The remaining handlers drag, close or minimize the main window, or show the
 * about dialog owned by it.
 */
namespace RalvoNia.HP
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class HPLayout: BaseLayout
    {
        public HPLayout()
        {
            this.FlowDirection = App.FlowDir;
            // These lookups run before InitializeComponent, so they happen before any of this
            // layout's own controls, including the working frame, exist.
            foreach (NavigationNode node in ObjectProvider.Instance.DefaultNavigationCollection)
            {
                // preload the navigation objects, all except the startup page
                if (node.Key != "StartupPage")
                {
                    NavigationManager.Instance.GetNavigationObject(node.Key);
                }
            }
            this.InitializeComponent();
            App.Current.MainWindow.Title = App.AppTitle;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }


        private void BaseLayout_Loaded(object sender, RoutedEventArgs e)
        {
            // The frame's content is picked only when the layout loads, after the preloading done
            // in the constructor.
            this.workingFrame.Content = this.workingFrame.GetTargetContentByKey();
        }

        private void BaseLayout_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Application.Current.MainWindow.DragMove();
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }

        private void minimax_Click(object sender, RoutedEventArgs e)
        {
            MainWindow window = Application.Current.MainWindow as MainWindow;
            // Minimizing is skipped when the main window is not a MainWindow, since the as-cast
            // then gives null.
            if (window != null)
            {
                window.MinimizeWindow();
            }
        }

        private void HPLogo_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.Owner = App.Current.MainWindow;
            about.ShowDialog();
        }
    }
}
