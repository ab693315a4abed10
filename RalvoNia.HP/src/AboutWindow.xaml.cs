using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.IO;
using PRIVEVEX.Properties;
using System.Windows.Input;

namespace RalvoNia.HP
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            this.FlowDirection = App.FlowDir;
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName name = assembly.GetName();

            copyRightLabel.Text = Copyright;

            titleControl.Content = App.AppTitle;

            try
            {
                try
                {
                    // The as cast gives null when the title content is not a string, so a
                    // non-string title never takes this branch.
                    if ("SRS Premium Sound" == titleControl.Content as string)
                    {
                        // In this branch the title is hidden and the icon becomes a 470 by 25
                        // strip with no margin; the image is then chosen only from
                        // App.enumAppIcon, with the last image as the fallback when no listed
                        // value matches.
                        titleControl.Visibility = System.Windows.Visibility.Collapsed;
                        iconControl.Height = 25;
                        iconControl.Width = 470;
                        iconControl.Margin = new Thickness(0, 0, 0, 0);

                        if( App.enumAppIcon == EnumAppIcons.iconPremiumSoundProTradeMarkLine)
                            iconControl.Source = new ImageSourceConverter().ConvertFromString(@"pack://application:,,,/PRIVEVEX;Component/ImagesSRSPremium/PremiumSoundPROTMLine.png") as ImageSource;
                        else if(App.enumAppIcon == EnumAppIcons.iconSRSSoundTradeMarkLine)
                            iconControl.Source = new ImageSourceConverter().ConvertFromString(@"pack://application:,,,/PRIVEVEX;Component/ImagesSRSPremium/SRS_Audio_TMLine.png") as ImageSource;
                        else if(App.enumAppIcon == EnumAppIcons.iconSRSProSoundTradeMarkLine)
                            iconControl.Source = new ImageSourceConverter().ConvertFromString(@"pack://application:,,,/PRIVEVEX;Component/ImagesSRSPremium/SRS_Pro_Audio_TMLine.png") as ImageSource;
                        else if(App.enumAppIcon == EnumAppIcons.iconPSHDTradeMarkLine)
                        {
                            iconControl.Source = new ImageSourceConverter().ConvertFromString(@"pack://application:,,,/PRIVEVEX;Component/ImagesSRSPremium/PSHD_TMLine_White.png") as ImageSource;
                            // This image needs a smaller strip, so its size overrides the 470 by
                            // 25 set above; these lines must stay after those assignments.
                            iconControl.Width = 355;
                            iconControl.Height = 12;
                        }
                        else
                            iconControl.Source = new ImageSourceConverter().ConvertFromString(@"pack://application:,,,/PRIVEVEX;Component/ImagesSRSPremium/PremiumSoundTMLine.png") as ImageSource;

                        var copyRightMargin = copyRightLabel.Margin;
                        copyRightMargin.Top = 10;
                        copyRightLabel.Margin = copyRightMargin;
                    }
                    else if (App.enumAppIcon == EnumAppIcons.iconDTSStudioSoundOEM)
                    {//For DTS about box
                        // Each icon-specific branch from here on hides the trademark panel and
                        // shows DTScopyRightLabel with a fixed notice; the later two also hide the
                        // icon, while this one leaves the icon visible without setting its Source.
                        Panel_TradeMark.Visibility = System.Windows.Visibility.Collapsed;
                        DTScopyRightLabel.Visibility = System.Windows.Visibility.Visible;
                        DTScopyRightLabel.Text = "Manufactured under a license from U.S. Patent No's: 5,970,152, 5,912,976, 7,200,236, 7,492,907, 7,031,474, 7,907,736, 8,050,434, and 8,315,398. DTS, the Symbol, and DTS and the Symbol together are registered trademarks & DTS Studio Sound is a trademark of DTS, Inc. @2012 DTS, Inc. All Rights Reserved.";
                    }
                    else if (App.enumAppIcon == EnumAppIcons.iconDTSSoundPlus)
                    { //For DTS Sound+ about box
                        Panel_TradeMark.Visibility = System.Windows.Visibility.Collapsed;
                        DTScopyRightLabel.Visibility = System.Windows.Visibility.Visible;
                        iconControl.Visibility = System.Windows.Visibility.Collapsed;
                        DTScopyRightLabel.Text = "Manufactured under a license from U.S. Patent No's: 5,970,152, 5,912,976; 7,200,236, 7,492,907, and 8,315,398. DTS, the Symbol, and DTS and the Symbol together are registered trademarks & DTS Sound+ is a trademark of DTS, Inc. @2012 DTS, Inc. All Rights Reserved.";
                    }
                    else if (App.enumAppIcon == EnumAppIcons.iconDTSSound)
                    {   //For DTS Sound about box
                        Panel_TradeMark.Visibility = System.Windows.Visibility.Collapsed;
                        DTScopyRightLabel.Visibility = System.Windows.Visibility.Visible;
                        iconControl.Visibility = System.Windows.Visibility.Collapsed;
                        DTScopyRightLabel.Text = "Manufactured under a license from U.S. Patent No's: 5,970,152, 5,912,976; 7,200,236, and 7,492,907. DTS, the Symbol, and DTS and the Symbol together are registered trademarks & DTS Sound is a trademark of DTS, Inc. @2012 DTS, Inc. All Rights Reserved.";
                    }
                    else
                    {
                        // Any other title and icon value loads the icon from the path in
                        // App.strIconPath; a conversion error other than IOException jumps to the
                        // outer catch and skips the version and date.
                        iconControl.Source = new ImageSourceConverter().ConvertFromString(App.strIconPath) as ImageSource;
                    }
                }
                catch (System.IO.IOException)
                {
                    // An IOException from loading an image is ignored here, so execution continues
                    // to the version and date labels.
                    ;
                }

                //	Get the file's last write time. 
                FileInfo vInfo = new FileInfo(assembly.Location);
                // Both the version and the timestamp come from the file at assembly.Location, the
                // file of the assembly this code runs in.
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                /* Some apps require a major version of 1.0 while maintaining the app's version number at 6.10
                 * Meddle with the FileVersion completely removes the original version.  
                 * Replace the prefix if the version starts with 1.0 
                 */
                string ver = myFileVersionInfo.FileVersion;
                if(ver.Substring(0,3) == "1.0")
                {
                    ver = "6.10" + ver.Substring(3); 
                }
                versionLabel.Text = ver;
                DateTime fileTime = vInfo.LastWriteTime;
                // The date is dot-separated, with the year padded to four digits and the month and
                // day to two.
                dateLabel.Text = string.Format("{0}.{1}.{2}", fileTime.Date.Year.ToString("0000"), fileTime.Date.Month.ToString("00"), fileTime.Date.Day.ToString("00"));
                // Hour is 0 to 23 and each field is padded to two digits, so a time of 9:05:03 in
                // the morning shows as "09:05:03".
                timeLabel.Text = string.Format("{0}:{1}:{2}", fileTime.Hour.ToString("00"), fileTime.Minute.ToString("00"), fileTime.Second.ToString("00"));
            }
            catch
            {
            }
        }

        #pragma warning disable 108

        /// <summary>
        /// Returns the text of the first AssemblyCopyrightAttribute on this assembly, or an empty
        /// string when the assembly has none.
        /// </summary>
        private string Copyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        #pragma warning restore 108

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window for as long as the left button stays down, which is why it
            // is called only from the left-button-down handler.
            this.DragMove();
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
