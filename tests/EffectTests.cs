/*
 * Checks the effect objects that devices and CommonParts expose, reading values set through one
 * enumerator back through a new one. The Speex test first uses Configure to switch off two
 * availability flags. The hardware-preset test builds its own description by splicing a binary
 * Config_HWPresetList entry into TestMachine.Hardware. That entry is marshalled from
 * IDTHWPRESETLIST structs by PresetList and PresetLists. Preset changes caused by a jack change
 * arrive asynchronously, so that test waits with SpinWait.Until.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using TorneMex;
using TorneMex.Interfaces;
using Xunit;

namespace RalvoNia.Tests
{
    public class EffectTests
    {
        [Fact]
        public void SpeexBeamFormingFarFieldAndAndreaKeepTheirValues()
        {
            TestMachine.Use();
            // The flags are stored before the enumerator is built, and the assertions below expect
            // them to take effect.
            TestMachine.Configure("Config_SpeexAECAvailable", 0);
            TestMachine.Configure("Config_LightBeamAvailable", 0);
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            ZALNORIADevice microphone = enumerator.CaptureDevices[0];
            IDTAPOSpeex speex = enumerator.CommonParts.speexFun;
            // Each effect is found by interface among the microphone's APOs, which the capture
            // endpoint's apos attribute lists as Speex, BeamForming, FarField and Andrea.
            IDTAPOBeamForming beamForming = microphone.APOs.OfType<IDTAPOBeamForming>().Single();
            IDTAPOAndrea andrea = enumerator.CommonParts.andreaFun;

            Assert.True(speex.SpeexNSAvailable);
            Assert.False(speex.SpeexAECAvailable);
            speex.SpeexNS = true;
            beamForming.Enable = true;
            beamForming.AggressiveBeamForming = true;
            microphone.APOs.OfType<IDTAPOFarField>().Single().Enable = true;
            Assert.False(andrea.LightBeamAvailable);
            Assert.True(andrea.PureAudioAvailable);
            andrea.PureAudio = true;
            // Both beams are set, light first, and the reload expects only the aggressive one to
            // remain.
            andrea.LightBeam = true;
            andrea.AggresiveBeam = true;

            // The second enumerator reads from storage, so every assertion below checks
            // persistence rather than in-memory state.
            ZALNORIADevice again = new ZALNORIADeviceEnumerator().CaptureDevices[0];
            Assert.True(again.APOs.OfType<IDTAPOSpeex>().Single().SpeexNS);
            // SpeexAEC was never set, and with AEC configured as unavailable it reads false.
            Assert.False(again.APOs.OfType<IDTAPOSpeex>().Single().SpeexAEC);
            IDTAPOBeamForming beamAgain = again.APOs.OfType<IDTAPOBeamForming>().Single();
            Assert.True(beamAgain.Enable);
            Assert.True(beamAgain.AggressiveBeamForming);
            // LightBeamForming was never turned on in this test.
            Assert.False(beamAgain.LightBeamForming);
            Assert.True(again.APOs.OfType<IDTAPOFarField>().Single().Enable);
            IDTAPOAndrea andreaAgain = again.APOs.OfType<IDTAPOAndrea>().Single();
            Assert.True(andreaAgain.PureAudio);
            // Light and aggressive beams exclude each other.
            Assert.False(andreaAgain.LightBeam);
            Assert.True(andreaAgain.AggresiveBeam);
        }

        [Fact]
        public void SrsOutputModeFollowsThePopupChoice()
        {
            TestMachine.Use();
            IDTAPOSRS srs = new ZALNORIADeviceEnumerator().CommonParts.SRSFun;

            Assert.Equal(eSRSPlatform.Speaker, srs.SRSPlatform);
            // Setting the popup mode alone leaves SRSPlatform unchanged. SyncSRS commits it, as
            // the new enumerator below shows.
            srs.SpkModeForPopupWin = (int)eSRSPlatform.Headphone;
            Assert.Equal(eSRSPlatform.Speaker, srs.SRSPlatform);
            srs.SyncSRS();
            Assert.Equal(eSRSPlatform.Headphone, new ZALNORIADeviceEnumerator().CommonParts.SRSFun.SRSPlatform);
        }

        /// <summary>
        /// Marshals each struct into one reusable unmanaged buffer and copies its bytes end to end,
        /// giving the packed array layout that native code reads. For example, two lists of size S
        /// fill bytes 0 to S-1 and S to 2S-1.
        /// </summary>
        private static byte[] PresetLists(params IDTHWPRESETLIST[] lists)
        {
            int size = Marshal.SizeOf(typeof(IDTHWPRESETLIST));
            byte[] bytes = new byte[size * lists.Length];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            for (int i = 0; i < lists.Length; i++)
            {
                Marshal.StructureToPtr(lists[i], buffer, false);
                Marshal.Copy(buffer, bytes, i * size, size);
            }
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        private static IDTHWPRESETLIST PresetList(byte path, params string[] names)
        {
            // All ten slots get a zeroed 20-byte name buffer, so none is null when marshalled.
            // Only the first names.Length slots are filled, and HWPresetCount records that number.
            // A name longer than 20 ASCII bytes would make CopyTo throw.
            IDTHWPRESETLIST list = new IDTHWPRESETLIST { PathId = path, HWPresetCount = (ushort)names.Length, HWPresetDescription = new IDTHWPRESETDESC[10] };
            for (int i = 0; i < 10; i++)
            {
                list.HWPresetDescription[i].HwPresetname = new byte[20];
                if (i < names.Length)
                    Encoding.ASCII.GetBytes(names[i]).CopyTo(list.HWPresetDescription[i].HwPresetname, 0);
            }
            return list;
        }

        [Fact]
        public void HardwarePresetsFollowTheHeadphoneJack()
        {
            byte[] lists = PresetLists(PresetList(0, "Speaker Flat", "Speaker Loud"), PresetList(1, "HP Flat", "HP Bass", "HP Vocal"));
            // The bytes are written as hex pairs joined by spaces, so {0x0A, 0xFF} becomes "0A
            // FF". The result is inserted as a binary config entry just before the closing
            // hardware tag.
            TestMachine.Use(TestMachine.Hardware.Replace("</hardware>", "<config settings='ZALNORIA_eSYSTEM_CONFIG' app='ZALNORIA_eApp_UI' key='Config_HWPresetList' binary='"
                + string.Join(" ", lists.Select(b => b.ToString("X2"))) + "' /></hardware>"));
            ZALNORIADeviceEnumerator enumerator = new ZALNORIADeviceEnumerator();
            APOHwPreset preset = enumerator.CommonParts.APOHWPreset;
            List<string> changed = new List<string>();
            preset.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Headphones are plugged in, so the headphone path's list is shown.
            Assert.Equal(new[] { "HP Flat", "HP Bass", "HP Vocal" }, preset.PresetNames);
            // Index 2 of the headphone list is "HP Vocal".
            preset.PresetIndex = 2;
            // The preset reached the driver, on the headphone pin.
            Assert.Equal("HP Vocal", (string)TestMachine.Description.Attribute("hwPreset"));
            // This value equals the pinConfig of port 1, the headphone jack of endpoint 11 in the
            // description.
            Assert.Equal("0221101F", (string)TestMachine.Description.Attribute("hwPresetPin"));
            preset.BeatsOn = true;
            // New enumerators confirm that both the index and BeatsOn were stored.
            Assert.Equal(2, new ZALNORIADeviceEnumerator().CommonParts.APOHWPreset.PresetIndex);
            Assert.True(new ZALNORIADeviceEnumerator().CommonParts.APOHWPreset.BeatsOn);

            // Pulling the headphones out switches to the speaker path, which has its own choice.
            _DeviceEnum.SetJackPresence(11, 1, false);
            Assert.True(SpinWait.Until(() => changed.Contains("PresetNames")));
            Assert.Equal(new[] { "Speaker Flat", "Speaker Loud" }, preset.PresetNames);
            // The index is 0 because no speaker-path preset was chosen in this test.
            Assert.Equal(0, preset.PresetIndex);
            // The two sets above each notify once, and then the jack change raises PresetNames
            // followed by PresetIndex.
            Assert.Equal(new[] { "PresetIndex", "BeatsOn", "PresetNames", "PresetIndex" }, changed);
        }
    }
}
