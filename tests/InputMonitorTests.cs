using System.Reflection;
using TorneMex;
using TorneMex.Interfaces;
using Xunit;

namespace RalvoNia.Tests
{
    public class InputMonitorTests
    {
        /// <summary>
        /// The monitor caches its path choice for the process; each test starts it afresh.
        /// </summary>
        private static ZALNORIADevice Microphone(bool overrideWin7)
        {
            TestMachine.Use();
            typeof(ZALNORIAInputMonitor).GetField("_IsVista", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            ZALNORIADevice microphone = new ZALNORIADeviceEnumerator().CaptureDevices[0];
            if (overrideWin7)
                microphone.EpStorageCtrl.SetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_Stacsv, "", "VIM_Override_Win7", 1);
            return microphone;
        }

        [Fact]
        public void ConnectionPathKeepsOneConnectionToTheChosenPlaybackDevice()
        {
            ZALNORIADevice microphone = Microphone(true);
            ZALNORIAInputMonitor monitor = microphone.InputMonitor;

            Assert.True(monitor.IsIMAvailable);
            Assert.False(monitor.IsAutomaticDisableAvailable);
            // Only visible render devices are offered.
            Assert.Equal(new[] { "Speakers", "HDMI" }, monitor.PlaybackDevices);
            Assert.False(monitor.Enable);

            monitor.SelectedIndex = 1;
            monitor.Enable = true;
            Assert.True(monitor.Enable);
            Assert.Equal(1, monitor.SelectedIndex);

            monitor.SelectedIndex = 0;
            Assert.Equal(0, monitor.SelectedIndex);
            // Turning off the chosen connection leaves none open: the earlier one was closed.
            monitor.Enable = false;
            Assert.False(monitor.Enable);
        }

        [Fact]
        public void Win7PathKeepsEnableAndPauseOnBatteryPerCaptureDevice()
        {
            ZALNORIAInputMonitor monitor = Microphone(false).InputMonitor;

            Assert.True(monitor.IsIMAvailable);
            Assert.True(monitor.IsAutomaticDisableAvailable);
            // Entry 0 is the default playback device, whose name comes from mmsys.cpl when it is there.
            Assert.Equal(new[] { "Default Playback Device", "Speakers", "HDMI" }, monitor.PlaybackDevices);
            monitor.SelectedIndex = 2;
            Assert.Equal(2, monitor.SelectedIndex);
            Assert.False(monitor.Enable);
            monitor.Enable = true;
            monitor.EnableAutomaticDisable = true;
            Assert.True(monitor.Enable);
            Assert.True(monitor.EnableAutomaticDisable);
            monitor.Enable = false;
            Assert.False(monitor.Enable);
        }
    }
}
