/*
 * Checks that master volume and mute, and the power and advanced settings, are stored when set and
 * read back by a second enumerator. Each setter must raise one PropertyChanged, in the order the
 * properties were set. Starting values come from the TestMachine description: speakers volume 0.5,
 * and microphone volume 0.25 with mute='1'.
 */
using System.Collections.Generic;
using TorneMex;
using Xunit;

namespace RalvoNia.Tests
{
    public class PanelSettingsTests
    {
        [Fact]
        public void MasterVolumeAndMuteReachTheDefaultDevices()
        {
            TestMachine.Use();
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            List<string> changed = new List<string>();
            enumerator.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal(0.5f, enumerator.MasterRendVolLevel);
            Assert.Equal(0.25f, enumerator.MasterCapVolLevel);
            Assert.True(enumerator.MasterCapMute);
            enumerator.MasterRendVolLevel = 0.8f;
            enumerator.MasterRenderMute = true;
            enumerator.MasterCapMute = false;

            ZALNORIADeviceEnumerator other = new ZALNORIADeviceEnumerator();
            Assert.Equal(0.8f, other.MasterRendVolLevel);
            Assert.True(other.MasterRenderMute);
            Assert.False(other.MasterCapMute);
            // There are exactly three entries, so building the second enumerator must not make the
            // first one notify.
            Assert.Equal(new[] { "MasterRendVolLevel", "MasterRenderMute", "MasterCapMute" }, changed);
        }

        [Fact]
        public void PowerAndAdvancedSettingsAreKeptAndAnnounced()
        {
            TestMachine.Use();
            // These flags are written before enumeration. PowerSec and SwapCenterLfe then report
            // unavailable, while the two settings left unconfigured report available.
            TestMachine.Configure("Config_PowerSecAvailable", 0);
            TestMachine.Configure("Config_SwapCenterLfeAvailable", 0);
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            List<string> changed = new List<string>();
            enumerator.PowerMgr.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            enumerator.AdvSettings.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.False(enumerator.PowerMgr.PowerSecAvailable);
            Assert.True(enumerator.PowerMgr.PowerEnableAvailable);
            Assert.False(enumerator.AdvSettings.SwapCenterLfeAvailable);
            Assert.True(enumerator.AdvSettings.PopUpCheckBoxAvailable);
            Assert.True(enumerator.AdvSettings.PopupEventDialog);

            // Values are set even on the settings reported unavailable, and the reload still
            // expects them stored.
            enumerator.PowerMgr.PowerSec = 30;
            enumerator.PowerMgr.PowerEnable = false;
            enumerator.AdvSettings.PopupEventDialog = false;
            enumerator.AdvSettings.SwapCenterLfe = true;

            ZALNORIADeviceEnumerator other = new ZALNORIADeviceEnumerator();
            Assert.Equal(30, other.PowerMgr.PowerSec);
            Assert.False(other.PowerMgr.PowerEnable);
            Assert.False(other.AdvSettings.PopupEventDialog);
            Assert.True(other.AdvSettings.SwapCenterLfe);
            // The list holds one entry per set, from both objects, in call order.
            Assert.Equal(new[] { "PowerSec", "PowerEnable", "PopupEventDialog", "SwapCenterLfe" }, changed);
        }
    }
}
