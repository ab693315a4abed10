using System;
using System.Windows;

namespace RalvoNia.HP
{
    /// <summary>
    /// The entry of the HP skin, named in OEM/IDTNGUI.startup: its pages under their navigation
    /// keys, its resource dictionary and its splash screen.
    /// </summary>
    public class HPGUIEntry : IIDTGUIEntry
    {
        private const string ResourceUri = "pack://application:,,,/PRIVEVEX;component/Resources/HPResources.xaml";

        /// <summary>
        /// Every page of the skin: navigation key and class.
        /// </summary>
        private static readonly string[,] Pages =
        {
            { "StartupPage", "RalvoNia.HP.HPLayout" },
            { "SettingPage", "RalvoNia.HP.SettingPage" },
            { "MainPage", "RalvoNia.HP.HaswellMainPage" },
            { "ListeningPage", "RalvoNia.HP.ListeningPage" },
            { "RecordingPage", "RalvoNia.HP.RecordingPageOldTips" },
            { "SpeexPage", "RalvoNia.HP.BeatsSpeexPageOldTips" },
            { "PortMapPage", "RalvoNia.HP.ZALNORIAPortMapPage" },
            { "DolbyVolumePage", "RalvoNia.HP.DolbyVolumePage" },
            { "VolumePlaybackPage", "RalvoNia.HP.VolumePlaybackPage" },
            { "VolumeRecordPage", "RalvoNia.HP.VolumeRecordPage" },
            { "AdvancedPage", "RalvoNia.HP.ZALNORIAAdvanced" },
            { "AdvanceMiniPage", "RalvoNia.HP.AdvanceMiniPage" },
        };

        private SplashScreen splash;

        /// <summary>
        /// An argument that is the key of a settings tab shows that tab; other arguments (such
        /// as a device ID) are left alone.
        /// </summary>
        public void ProcessCommandLine(string[] args)
        {
            SettingPage settingPage = NavigationManager.Instance.GetNavigationObject("SettingPage") as SettingPage;
            if (args == null || settingPage == null)
                return;
            foreach (string arg in args)
                settingPage.ShowPage(arg);
        }

        public GUIConfiguration InitDefaultGUIConfiguration()
        {
            GUIConfiguration configuration = new GUIConfiguration();
            for (int i = 0; i < Pages.GetLength(0); i++)
                configuration.NavigationNodeCollection.Add(new ObjectNode(Pages[i, 0], Pages[i, 1]));
            configuration.ResourceNodeCollection = new ResourceNodeCollection();
            configuration.ResourceNodeCollection.Add(new EmbedResourceNode("PRIVEVEX", "Resources/HPResources.xaml"));
            return configuration;
        }

        /// <summary>
        /// An external navigation file may bring its own resources; the skin's dictionary is
        /// merged beneath them when they lack the styles its pages look up.
        /// </summary>
        public void InitResource(Application application)
        {
            if (application.TryFindResource("JacksButton") == null)
                application.Resources.MergedDictionaries.Insert(0, new ResourceDictionary { Source = new Uri(ResourceUri, UriKind.Absolute) });
        }

        public void BeginSplash()
        {
            splash = new SplashScreen(typeof(HPGUIEntry).Assembly, "Images/splash.png");
            splash.Show(false);
        }

        public void EndSplash()
        {
            if (splash != null)
                splash.Close(TimeSpan.FromMilliseconds(300));
        }
    }
}
