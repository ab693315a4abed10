using System;
using System.IO;
using Microsoft.Win32;

namespace RalvoNia.Tests
{
    /// <summary>
    /// Gives each test a machine of its own: a hardware description written to a new file that
    /// ZALNORIA_HARDWARE names, and no ZALNORIA settings left in the registry.
    /// </summary>
    static class TestMachine
    {
        public const string Hardware = @"<hardware>
  <endpoint handle='11' flow='render' id='{render-speakers}' name='Speakers' visible='1' zalnoria='1' internal='1' inputMonitor='1'>
    <port id='1' jackType='ZALNORIA_JACK_TYPE_JACK' color='ZALNORIA_COLOR_GREEN' connector='ZALNORIA_JACK_CONN_COMBO' sequence='0' presence='1' deviceType='DEVICEPART_HEADPHONE' possible='DEVICEPART_HEADPHONE DEVICEPART_RENDER' />
  </endpoint>
  <endpoint handle='12' flow='render' id='{render-hdmi}' name='HDMI' visible='1' zalnoria='1' internal='0' inputMonitor='1' />
  <endpoint handle='13' flow='render' id='{render-hidden}' name='Hidden Out' visible='0' zalnoria='1' internal='0' inputMonitor='1' />
  <endpoint handle='21' flow='capture' id='{capture-mic}' name='Microphone' visible='1' zalnoria='1' internal='1' inputMonitor='1' />
</hardware>";

        public static void Use(string hardware = Hardware)
        {
            string path = Path.Combine(Path.GetTempPath(), "zalnoria-hw-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, hardware);
            Environment.SetEnvironmentVariable("ZALNORIA_HARDWARE", path);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\ZALNORIA", false);
        }
    }
}
