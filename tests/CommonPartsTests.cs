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
            ZALNORIADevice hidden = enumerator.RenderDevices[2];
            int visibilityChanges = 0;
            hidden.PropertyChanged += (s, e) => { if (e.PropertyName == "DeviceVisibility") visibilityChanges++; };

            Assert.Equal(COMMHP.IDTCOMMHP.COMMHP_HIDEBTN, parts.GetVisible(3));
            parts.SetVisible(3, true);
            Assert.Equal(COMMHP.IDTCOMMHP.COMMHP_DISVISIBLE, parts.GetVisible(3));
            Assert.True(hidden.DeviceVisibility);
            parts.SetVisible(3, false);
            Assert.False(hidden.DeviceVisibility);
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

            parts.RemoveAllDefSettings(1);
            parts.SetVisibleByHandle(12, (uint)eDeviceFormVisible.eDFVisHide);
            Assert.False(enumerator.RenderDevices[1].DeviceVisibility);
            parts.SetVisibleByHandle(12, (uint)eDeviceFormVisible.eDFVisDefaultShow);
            Assert.True(enumerator.RenderDevices[1].DeviceVisibility);
            Assert.True(SpinWait.Until(() => defaultChanges == 1));
            // The master volume now follows the new default render device.
            enumerator.MasterRendVolLevel = 0.1f;
            parts.SetVisibleByHandle(11, (uint)eDeviceFormVisible.eDFVisDefaultShow);
            Assert.True(SpinWait.Until(() => defaultChanges == 2));
            Assert.Equal(0.5f, enumerator.MasterRendVolLevel);

            parts.RestoreAll();
            ZALNORIACommonParts again = new ZALNORIADeviceEnumerator().CommonParts;
            Assert.False(again.speexFun.SpeexNS);
            Assert.False(again.andreaFun.MasterBeam);
            Assert.Equal(eSRSPlatform.Speaker, again.SRSFun.SRSPlatform);
        }
    }
}
