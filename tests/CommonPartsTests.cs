/*
 * Exercises the shared settings object that an enumerator exposes as CommonParts, using the
 * hardware description that TestMachine.Use installs. The first test toggles visibility of
 * association 3 and counts the DeviceVisibility notifications on its one endpoint. The second
 * shows HDMI as the default, waits for the default-device and volume notifications, and then
 * checks that RestoreAll brings effect, power and advanced settings back. A fresh enumerator reads
 * those restored values back. Each test calls TestMachine.Use first, so registry settings from
 * earlier tests cannot leak in.
 */
using System.Linq;
using TorneMex;
using Xunit;

namespace RalvoNia.Tests
{
    public class CommonPartsTests
    {
        [Fact]
        public void CommHpEndpointIsShownAndHiddenByAssociation()
        {
            TestMachine.Use();
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            ZALNORIACommonParts parts = enumerator.CommonParts;
            // Index 2 is handle 13, 'Hidden Out'. Its port 6 is the only port in association 3,
            // and the endpoint starts with visible='0'.
            ZALNORIADevice hidden = enumerator.RenderDevices[2];
            int visibilityChanges = 0;
            hidden.PropertyChanged += (s, e) => { if (e.PropertyName == "DeviceVisibility") visibilityChanges++; };

            Assert.Equal(COMMHP.IDTCOMMHP.COMMHP_HIDEBTN, parts.GetVisible(3));
            parts.SetVisible(3, true);
            Assert.Equal(COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE, parts.GetVisible(3));
            Assert.True(hidden.DeviceVisibility);
            parts.SetVisible(3, false);
            Assert.False(hidden.DeviceVisibility);
            // The count is exactly two, because the show and the hide each raise one change.
            Assert.Equal(2, visibilityChanges);
            // The speakers' association is not touched.
            Assert.Equal(COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE, parts.GetVisible(1));
        }

        [Fact]
        public void ResetMakesTheShownDeviceDefaultAndRestoresEffects()
        {
            TestMachine.Use();
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            ZALNORIACommonParts parts = enumerator.CommonParts;
            int defaultChanges = 0;
            parts.DefaultDeviceChanged += (s, e) => defaultChanges++;
            parts.speexFun.SpeexNS = true;
            parts.andreaFun.MasterBeam = true;
            parts.SRSFun.SRSPlatform = eSRSPlatform.Headphone;

            // Handle 12 is HDMI, which is RenderDevices[1]. It starts visible, so it is hidden
            // first to make the later default-show a real change.
            parts.SetVisibleByHandle(12, (uint)eDeviceFormVisible.eDFVisHide);
            Assert.False(enumerator.RenderDevices[1].DeviceVisibility);
            bool volumeChanged = false;
            // This handler is subscribed after the hide, so only notifications caused by the
            // default-show are counted.
            enumerator.PropertyChanged += (s, e) => volumeChanged |= e.PropertyName == "MasterRendVolLevel";
            parts.SetVisibleByHandle(12, (uint)eDeviceFormVisible.eDFVisDefaultShow);
            Assert.True(enumerator.RenderDevices[1].DeviceVisibility);
            // The master volume now follows the new default render device, and its views are told.
            Assert.True(SpinWait.Until(() => defaultChanges == 1 && volumeChanged));
            // HDMI's endpoint has no volume attribute in the description, and the test expects 1.0
            // for it against the speakers' 0.5.
            Assert.Equal(1.0f, enumerator.MasterRendVolLevel);
            // The HDMI level is changed here so the next check can tell that the master volume
            // moved back to the speakers rather than stayed on HDMI.
            enumerator.MasterRendVolLevel = 0.1f;
            // With no default chosen, the first render device serves again.
            parts.RemoveAllDefSettings(1);
            Assert.True(SpinWait.Until(() => defaultChanges == 2));
            // The value 0.5 is the speakers' volume from the description, which shows that
            // endpoint 11 serves again.
            Assert.Equal(0.5f, enumerator.MasterRendVolLevel);

            enumerator.PowerMgr.PowerSec = 30;
            enumerator.PowerMgr.PowerEnable = false;
            enumerator.AdvSettings.PopupEventDialog = false;
            enumerator.AdvSettings.SwapCenterLfe = true;
            // The results are read through a new enumerator, so RestoreAll must have written the
            // values to storage, not only to this instance's objects.
            parts.RestoreAll();
            ZALNORIADeviceEnumerator again = new ZALNORIADeviceEnumerator();
            Assert.False(again.CommonParts.speexFun.SpeexNS);
            Assert.False(again.CommonParts.andreaFun.MasterBeam);
            Assert.Equal(eSRSPlatform.Speaker, again.CommonParts.SRSFun.SRSPlatform);
            Assert.Equal(10, again.PowerMgr.PowerSec);
            Assert.True(again.PowerMgr.PowerEnable);
            Assert.True(again.AdvSettings.PopupEventDialog);
            Assert.False(again.AdvSettings.SwapCenterLfe);
        }
    }
}
