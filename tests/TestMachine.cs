/*
 * Prepares each test's environment. Use writes a hardware description to a fresh temp file, points
 * the ZALNORIA_HARDWARE environment variable at it, and deletes the per-user ZALNORIA registry
 * tree. Configure must therefore run after Use, and both must run before the enumerator that
 * should see them is created. Description reads the current description back by reflection, from a
 * non-public static Root property of the Hardware type in _DeviceEnum's assembly. This lets tests
 * inspect what was written into it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using TorneMex;
using TorneMex.Interfaces;

namespace RalvoNia.Tests
{
    /// <summary>
    /// Gives each test a machine of its own: a hardware description written to a new file that
    /// ZALNORIA_HARDWARE names, and no ZALNORIA settings left in the registry.
    /// </summary>
    static class TestMachine
    {
        /// <summary>
        /// The default description holds three render endpoints and one capture endpoint, 21, with
        /// port 3. Endpoint 11 (speakers) has ports 1 and 2 in association 1, endpoint 12 (HDMI)
        /// has no ports, and endpoint 13 is hidden with port 6 in association 3. There is also a
        /// port map for device 11 with two schemas. Tests depend on its handles, names, volumes,
        /// mute flags and presence values.
        /// </summary>
        public const string Hardware = @"<hardware>
  <endpoint handle='11' flow='render' id='{render-speakers}' name='Speakers' visible='1' default='1' zalnoria='1' internal='1' inputMonitor='1' speakerConfig='0' apos='HWPreset SRS' volume='0.5' mute='0'>
    <port id='1' association='1' jackType='ZALNORIA_JACK_TYPE_JACK' color='ZALNORIA_COLOR_GREEN' connector='ZALNORIA_JACK_CONN_COMBO' sequence='0' presence='1' deviceType='DEVICEPART_HEADPHONE' possible='DEVICEPART_HEADPHONE DEVICEPART_RENDER' pinConfig='0221101F' />
    <port id='2' association='1' jackType='ZALNORIA_JACK_TYPE_INTERNAL' color='ZALNORIA_COLOR_UNKNOWN' connector='ZALNORIA_JACK_CONN_INTEGRATED' sequence='1' presence='1' deviceType='DEVICEPART_RENDER' possible='DEVICEPART_RENDER' pinConfig='90170110' />
  </endpoint>
  <endpoint handle='12' flow='render' id='{render-hdmi}' name='HDMI' visible='1' default='0' zalnoria='1' internal='0' inputMonitor='1' />
  <endpoint handle='13' flow='render' id='{render-hidden}' name='Hidden Out' visible='0' default='0' zalnoria='1' internal='0' inputMonitor='1'>
    <port id='6' association='3' jackType='ZALNORIA_JACK_TYPE_JACK' color='ZALNORIA_COLOR_BLACK' connector='ZALNORIA_JACK_CONN_COMBO' sequence='0' presence='0' deviceType='DEVICEPART_HEADPHONE' possible='DEVICEPART_HEADPHONE' />
  </endpoint>
  <endpoint handle='21' flow='capture' id='{capture-mic}' name='Microphone' visible='1' default='1' zalnoria='1' internal='1' type='DT_Headset_1_Microphone' inputMonitor='1' apos='Speex BeamForming FarField Andrea' volume='0.25' mute='1'>
    <port id='3' association='4' jackType='ZALNORIA_JACK_TYPE_JACK' color='ZALNORIA_COLOR_PINK' connector='ZALNORIA_JACK_CONN_COMBO' sequence='0' presence='0' deviceType='DEVICEPART_MICROPHONE' possible='DEVICEPART_MICROPHONE DEVICEPART_LINEIN' />
  </endpoint>
  <portmap device='11'>
    <panel loc='IDS_PANEL_LEFT' rows='1' cols='2' />
    <schema>
      <jack port='1' panel='0' row='0' col='0'>
        <dev name='Headphone' loc='IDS_JACK_HP' type='DEVICEPART_HEADPHONE' layout='1' />
        <dev name='Speaker' loc='IDS_JACK_FRONT' type='DEVICEPART_RENDER' layout='1' />
      </jack>
      <jack port='3' panel='0' row='0' col='1'>
        <dev name='Microphone' loc='IDS_JACK_MIC' type='DEVICEPART_MICROPHONE' layout='1' />
        <dev name='LineIn' loc='IDS_JACK_LINEIN' type='DEVICEPART_LINEIN' layout='0' />
      </jack>
    </schema>
    <schema>
      <jack port='1' panel='0' row='0' col='0'>
        <dev name='Headset' loc='IDS_JACK_HEADSET' type='DEVICEPART_HEADPHONE' layout='1' />
      </jack>
    </schema>
  </portmap>
</hardware>";

        /// <summary>
        /// Stores an OEM configuration number of the panel, as the installer would.
        /// </summary>
        public static void Configure(string key, uint value)
        {
            // The value is stored under eSYSTEM_CONFIG for eApp_UI with an empty sub-key name. For
            // example, Configure("Config_PowerSecAvailable", 0) makes PowerSecAvailable read
            // false.
            new _StorageCtrl().SetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, "", key, value);
        }

        /// <summary>
        /// The hardware description as the audio service's stand-ins hold it now.
        /// </summary>
        public static XElement Description
        {
            // The type and property are looked up on every read. A failed lookup yields null and
            // ends in a NullReferenceException.
            get { return (XElement)typeof(_DeviceEnum).Assembly.GetType("TorneMex.Hardware").GetProperty("Root", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null); }
        }

        public static void Use(string hardware = Hardware)
        {
            // Each call writes a new file, so a description spliced together by one test never
            // affects another.
            string path = Path.Combine(Path.GetTempPath(), "zalnoria-hw-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, hardware);
            Environment.SetEnvironmentVariable("ZALNORIA_HARDWARE", path);
            // Passing false makes the delete do nothing when the key is absent, as on a first run.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\ZALNORIA", false);
        }
    }
}
