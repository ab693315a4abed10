/*
 * Checks the port map built from the description's portmap element for device 11: one panel, two
 * schemas, and jacks placed by row and column, each with its own device list. It also checks that
 * jack presence changes reach the matching port's JackSenseChanged. Driver-side changes are
 * injected through _DeviceEnum and arrive asynchronously, so the test waits with SpinWait.Until.
 */
using System.Collections.Generic;
using System.Linq;
using TorneMex;
using Xunit;

namespace RalvoNia.Tests
{
    public class PortMapTests
    {
        [Fact]
        public void PortMapLaysOutJacksAndAssignsDeviceTypes()
        {
            TestMachine.Use();
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            ZALNORIAPortMap portMap = enumerator.portMap;
            List<string> changed = new List<string>();
            portMap.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            PanelInfo panel = Assert.Single(portMap.PanelPosition);
            Assert.Equal("IDS_PANEL_LEFT", panel.LocPanelPosition);
            Assert.Equal(1, panel.Rows);
            Assert.Equal(2, panel.Cols);
            Assert.Equal(2, portMap.SchemaConfig.Count);
            Assert.Equal(0, portMap.SelectedConfig);

            ZALNORIAJackInfo headphone = portMap.SchemaConfig[0].Jack[0];
            Assert.Equal(1, headphone.Port);
            Assert.Equal(EIDTJackColor.ZALNORIA_COLOR_GREEN, headphone.Color);
            // DevLocID lists the loc of each dev element in document order.
            Assert.Equal(new[] { "IDS_JACK_HP", "IDS_JACK_FRONT" }, headphone.DevLocID);
            Assert.Equal(0, headphone.DevListSelected);
            Assert.Equal("IDS_JACK_HP", headphone.portObj.DeviceTypeNameLocId);
            ZALNORIAJackInfo microphone = portMap.SchemaConfig[0].Jack[1];
            // These flags come from each dev's layout attribute: Microphone has layout='1' and
            // LineIn has layout='0'.
            Assert.Equal(new[] { true, false }, microphone.FromLayoutFlag);
            Assert.Equal(1, microphone.Col);

            // Selecting index 1 (Speaker, DEVICEPART_RENDER) writes that type through to port 1. A
            // new enumerator reads it back as RenderDevices[0].PortList[0].
            headphone.DevListSelected = 1;
            Assert.Equal(EIDTDeviceType.DEVICEPART_RENDER, new ZALNORIADeviceEnumerator().RenderDevices[0].PortList[0].DeviceType);
            Assert.Equal("IDS_SPEAKER_BOX", headphone.portObj.DeviceTypeNameLocId);
            Assert.Equal(1, headphone.DevListSelected);

            // Setting speakerConfig 1 on device 11 is expected to select the second schema and
            // raise only SelectedConfig.
            _DeviceEnum.SetSpeakerConfig(11, 1);
            Assert.True(SpinWait.Until(() => changed.Count > 0));
            Assert.Equal(1, portMap.SelectedConfig);
            Assert.Equal(new[] { "SelectedConfig" }, changed);
        }

        [Fact]
        public void PluggingAJackRaisesJackSense()
        {
            TestMachine.Use();
            // Port 3 is the microphone jack of capture endpoint 21, and it starts with
            // presence='0'.
            ZALNORIAPort port = new ZALNORIADeviceEnumerator().Ports.Single(p => p.ID == 3);
            int raised = 0;
            port.JackSenseChanged += (s, e) => raised++;

            Assert.False(port.JackPresence);
            _DeviceEnum.SetJackPresence(21, 3, true);
            Assert.True(SpinWait.Until(() => raised == 1));
            Assert.True(port.JackPresence);
            // A change elsewhere leaves this jack's event alone.
            _DeviceEnum.SetJackPresence(11, 1, false);
            _DeviceEnum.SetJackPresence(21, 3, false);
            Assert.True(SpinWait.Until(() => raised == 2));
            Assert.False(port.JackPresence);
        }
    }
}
