/*
 * Loads the panel's start-up and navigation XML files through their FromFile loaders, and
 * round-trips a string array through Serializer. Each test writes its input with WriteTemp to a
 * uniquely named file in the temp folder, so tests never read each other's files.
 */
using System;
using System.IO;
using RalvoNia;
using Xunit;
using ZALNORIAAudioUtility;

namespace RalvoNia.Tests
{
    /// <summary>
    /// The files the panel reads at start and when a second start hands its arguments over.
    /// </summary>
    public class PanelFilesTests
    {
        private static string WriteTemp(string text)
        {
            // A new GUID in "N" form (32 hex digits, no dashes) keeps file names from colliding
            // across tests.
            string path = Path.Combine(Path.GetTempPath(), "zalnoria-panel-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void StartupFileNamesTheSkinAndItsEntry()
        {
            StartupSetting setting = StartupSetting.FromFile(WriteTemp(
                "<StartupSetting><StartupAssembly>PRIVEVEX.dll</StartupAssembly><GUIEntry>RalvoNia.HP.HPGUIEntry</GUIEntry></StartupSetting>"));

            Assert.Equal("PRIVEVEX.dll", setting.StartupAssembly);
            Assert.Equal("RalvoNia.HP.HPGUIEntry", setting.GUIEntry);
            // A missing file is expected to surface as some IOException subtype, for example
            // FileNotFoundException.
            Assert.ThrowsAny<IOException>(() => StartupSetting.FromFile(Path.Combine(Path.GetTempPath(), "missing.startup")));
        }

        [Fact]
        public void NavigationFileGivesNodesAndResourceNodes()
        {
            GUIConfiguration configuration = GUIConfiguration.FromFile(WriteTemp(@"<GUIConfiguration>
  <Navigation>
    <Object Key='StartupPage' ClassName='RalvoNia.HP.HPLayout' />
    <Object Key='SettingPage' ClassName='RalvoNia.HP.SettingPage' />
  </Navigation>
  <Resources>
    <Embed AssemblyName='PRIVEVEX' FileName='Resources/HPResources.xaml' />
    <External FilePath='C:\Skins\Blue.xaml' PathKind='Absolute' />
  </Resources>
</GUIConfiguration>"));

            // FindNavigationNode looks nodes up by their Key attribute, and an unknown key gives
            // null rather than an exception.
            ObjectNode startup = Assert.IsType<ObjectNode>(configuration.NavigationNodeCollection.FindNavigationNode("StartupPage"));
            Assert.Equal("RalvoNia.HP.HPLayout", startup.ClassName);
            Assert.Null(configuration.NavigationNodeCollection.FindNavigationNode("AboutPage"));
            EmbedResourceNode embed = Assert.IsType<EmbedResourceNode>(configuration.ResourceNodeCollection[0]);
            Assert.Equal("PRIVEVEX", embed.AssemblyName);
            Assert.Equal("Resources/HPResources.xaml", embed.FileName);
            // Resource nodes keep document order: the Embed node comes first and the External node
            // second.
            ExternalResourceNode external = Assert.IsType<ExternalResourceNode>(configuration.ResourceNodeCollection[1]);
            Assert.Equal(UriKind.Absolute, external.PathKind);
        }

        [Fact]
        public void NavigationFileWithoutResourcesOrWithAnUnknownNode()
        {
            // No resource nodes: the panel then merges the skin's own.
            Assert.Null(GUIConfiguration.FromFile(WriteTemp("<GUIConfiguration><Navigation /></GUIConfiguration>")).ResourceNodeCollection);
            // Only Object elements are accepted under Navigation, and any other element name is
            // expected to make FromFile throw FormatException.
            Assert.Throws<FormatException>(() => GUIConfiguration.FromFile(WriteTemp("<GUIConfiguration><Navigation><Page Key='A' /></Navigation></GUIConfiguration>")));
        }

        [Fact]
        public void CommandFileRoundTripsTheArguments()
        {
            // The file is written empty only to reserve a unique path, and XmlSerialize then
            // writes over it.
            string path = WriteTemp("");
            string[] args = { "{0.0.0.00000000}.{3a1c7e52}", "SettingPage" };
            Serializer.XmlSerialize(path, false, args);
            Assert.Equal(args, Serializer.XmlDeserialize<string[]>(path));
        }
    }
}
