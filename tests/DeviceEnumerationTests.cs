/*
 * Checks that a new enumerator lists the endpoints of the TestMachine description in document
 * order, split by flow. Handle, id, name and visibility come straight from the attributes. Each
 * device points back to its enumerator through DEPortal.
 */
using System.Linq;
using TorneMex;
using Xunit;

namespace RalvoNia.Tests
{
    public class DeviceEnumerationTests
    {
        [Fact]
        public void ListsRenderAndCaptureEndpointsOfTheHardware()
        {
            TestMachine.Use();
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();

            Assert.Equal(new[] { 11, 12, 13 }, enumerator.RenderDevices.Select(d => d.DeviceHandle));
            Assert.Equal(new[] { "{render-speakers}", "{render-hdmi}", "{render-hidden}" }, enumerator.RenderDevices.Select(d => d.DeviceID));
            Assert.Equal(new[] { "Speakers", "HDMI", "Hidden Out" }, enumerator.RenderDevices.Select(d => d.DeviceName));
            Assert.Equal(new[] { true, true, false }, enumerator.RenderDevices.Select(d => d.DeviceVisibility));
            ZALNORIADevice microphone = Assert.Single(enumerator.CaptureDevices);
            Assert.Equal("Microphone", microphone.DeviceName);
            Assert.Same(enumerator, microphone.DEPortal);
            Assert.Equal(enumerator.RenderDevices, enumerator.RenderDevicesMirror);
            // The speakers endpoint sets inputMonitor='1', yet this render device is expected to
            // have no InputMonitor.
            Assert.Null(enumerator.RenderDevices[0].InputMonitor);
        }
    }
}
