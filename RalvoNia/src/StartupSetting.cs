using System.IO;
using System.Xml.Serialization;

namespace RalvoNia
{
    /// <summary>
    /// The OEM's .startup file: the skin assembly (a file name beside the program) and its GUI
    /// entry class, as XML:
    /// &lt;StartupSetting&gt;&lt;StartupAssembly&gt;...&lt;/StartupAssembly&gt;&lt;GUIEntry&gt;...&lt;/GUIEntry&gt;&lt;/StartupSetting&gt;
    /// </summary>
    public class StartupSetting
    {
        public string StartupAssembly { get; set; }

        public string GUIEntry { get; set; }

        public static StartupSetting FromFile(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (StartupSetting)new XmlSerializer(typeof(StartupSetting)).Deserialize(stream);
            }
        }
    }
}
