/*
 * Exercises the vendor effects reached through CommonParts: SonicFocus presets, and MaxxAudio
 * presets and output modes through WavesFun. Each test uses a one-endpoint description whose apos
 * attribute lists SonicFocus and MaxxAudio. Preset data is checked both on the same object and
 * through a new enumerator, which shows what SaveAll wrote to storage.
 */
using System.Collections.ObjectModel;
using System.Linq;
using NAudio.Wave;
using TorneMex;
using Xunit;

namespace RalvoNia.Tests
{
    /// <summary>
    /// The effects that run through vendor libraries, here the native stand-ins.
    /// </summary>
    public class VendorLibraryTests
    {
        /// <summary>
        /// Endpoint 31 carries only the two vendor APOs, with no ports and no port map.
        /// </summary>
        private const string Hardware = @"<hardware>
  <endpoint handle='31' flow='render' id='{render-vendor}' name='Speakers' visible='1' default='1' zalnoria='1' apos='SonicFocus MaxxAudio' />
</hardware>";

        [Fact]
        public void SonicFocusSwitchesPresetsAndKeepsSavedBass()
        {
            TestMachine.Use(Hardware);
            IDTAPOSonicFocus sonicFocus = new ZALNORIADeviceEnumerator().CommonParts.SFFun;

            sonicFocus.SFPower = false;
            Assert.False(sonicFocus.SFPower);
            sonicFocus.SFPower = true;
            Assert.True(sonicFocus.SFPower);
            sonicFocus.SFAvPower = true;
            Assert.True(sonicFocus.SFAvPower);

            sonicFocus.SFMusic = true;
            Assert.True(sonicFocus.SFMusic);
            Assert.False(sonicFocus.SFGame);
            // The factory value is recorded so later checks can tell it apart from the unsaved 9.
            int factoryBass = sonicFocus.SFContrast;
            sonicFocus.SFContrast = 9;
            Assert.Equal(9, sonicFocus.SFContrast);
            // Unsaved, the change is gone after a round trip through another preset.
            sonicFocus.SFMovie = true;
            Assert.True(sonicFocus.SFMovie);
            // Going back to music reloads its preset and drops the unsaved 9.
            sonicFocus.SFMusic = true;
            Assert.Equal(factoryBass, sonicFocus.SFContrast);

            sonicFocus.SFContrast = 9;
            // After SFSave, a round trip through the game preset keeps 9.
            sonicFocus.SFSave();
            sonicFocus.SFGame = true;
            sonicFocus.SFMusic = true;
            Assert.Equal(9, sonicFocus.SFContrast);

            // SFReset is expected to bring back factoryBass even after a save.
            sonicFocus.SFReset();
            Assert.Equal(factoryBass, sonicFocus.SFContrast);
        }

        /// <summary>
        /// Builds a two-parameter preset whose uParameterCount is set from the collection's size,
        /// so the two agree.
        /// </summary>
        private static WavesCustomPreset UserPreset(string name)
        {
            ObservableCollection<WavesCustomParameter> parameters = new ObservableCollection<WavesCustomParameter>();
            parameters.Add(new WavesCustomParameter { uParameterIndex = -2, uParameterValue = 1 });
            parameters.Add(new WavesCustomParameter { uParameterIndex = 4, uParameterValue = 90 });
            return new WavesCustomPreset { strPresetName = name, uParameterCount = parameters.Count, ocParameters = parameters };
        }

        [Fact]
        public void MaxxAudioKeepsUserPresetsBesideTheFactoryOnes()
        {
            TestMachine.Use(Hardware);
            IDTAPOMaxxAudio maxxAudio = new ZALNORIADeviceEnumerator().CommonParts.WavesFun;
            WavesCustomPresetObj presets = maxxAudio.WavesCustomPresetObj;

            // Four factory presets take indices 0 to 3, so user presets start at 4.
            Assert.Equal(4, presets.GetFactoryCount());
            Assert.Equal(new[] { "IDS_NETGUI_WAVES_MOVIE", "IDS_DOLBY_PROLOGIC_MUSIC", "IDS_PCEE_VOICE", "IDS_NETGUI_WAVES_GAME" },
                Enumerable.Range(0, 4).Select(i => presets.GetPreset(i).strPresetName));
            Assert.Equal(11, presets.GetPreset(1).ocParameters.Count);
            Assert.Equal(1, presets.GetPreset(1).ocParameters[0].uParameterValue);

            Assert.Equal(4, presets.AddPreset(UserPreset("Late Night")));
            Assert.Equal(5, presets.AddPreset(UserPreset("Party")));
            // Names compare without regard to case, so "late night" matches "Late Night" and
            // returns its index 4 instead of adding a new preset.
            Assert.Equal(4, presets.AddPreset(UserPreset("late night")));
            // Over 40 characters, and fullwidth letters whose UTF-16 holds a 0xFF byte.
            string longName = "\uFF2E\uFF49\uFF47\uFF48\uFF54 in the concert hall, windows wide open";
            // The name is accepted here, and its check after reload expects it back unchanged.
            Assert.Equal(6, presets.AddPreset(UserPreset(longName)));
            presets.SetCurrentIndex(5);
            // Everything below reads through a new enumerator, so it sees only what SaveAll
            // stored.
            Assert.True(presets.SaveAll());

            IDTAPOMaxxAudio again = new ZALNORIADeviceEnumerator().CommonParts.WavesFun;
            int index;
            // Looking up "PARTY" in capitals still finds "Party" at index 5, again ignoring case.
            WavesCustomPreset party = again.WavesCustomPresetObj.FindPreset("PARTY", out index);
            Assert.Equal(5, index);
            Assert.Equal(90, party.ocParameters[1].uParameterValue);
            Assert.Equal(longName, again.WavesCustomPresetObj.GetPreset(6).strPresetName);
            Assert.Equal(5, again.WavesCustomPresetObj.GetCurrentIndex());
            // Index 1 is a factory preset, and deleting it is refused.
            Assert.False(again.WavesCustomPresetObj.DeletePreset(1));
            // The selection follows its preset when one before it goes, and moves to the last
            // preset when it was the last.
            Assert.True(again.WavesCustomPresetObj.DeletePreset(4));
            // Before this deletion, 4 is Late Night, 5 is Party (current) and 6 is the long name.
            // Deleting 4 shifts Party to 4, and the current index follows it.
            Assert.Equal(4, again.WavesCustomPresetObj.GetCurrentIndex());
            Assert.True(again.WavesCustomPresetObj.DeletePreset(5));
            // Deleting 5 (the long name) and then 4 (Party, both current and last) leaves four
            // presets. The current index then moves to 3, the last one remaining.
            Assert.True(again.WavesCustomPresetObj.DeletePreset(4));
            Assert.Equal(4, again.WavesCustomPresetObj.GetCount());
            Assert.Equal(3, again.WavesCustomPresetObj.GetCurrentIndex());

            // Another preset type has no factory presets, so its first preset is the user's.
            again.WavesCustomPresetObj.LoadAll(WaveFormat.MarshalToPtr(new WaveFormat(48000, 16, 2)), 1);
            // The result is index 0 because this type has no factory presets ahead of the user's.
            Assert.Equal(0, again.WavesCustomPresetObj.AddPreset(UserPreset("Hall")));
            Assert.True(again.WavesCustomPresetObj.DeletePreset(0));
        }

        [Fact]
        public void OutputModeSelectsThePresetStoredForIt()
        {
            TestMachine.Use(Hardware);
            IDTAPOMaxxAudio maxxAudio = new ZALNORIADeviceEnumerator().CommonParts.WavesFun;
            WavesCustomPresetObj presets = maxxAudio.WavesCustomPresetObj;

            // Each output mode keeps its own current index: headphone gets 3 and external speakers
            // get 2.
            maxxAudio.OutputMode = (int)eWavesOutputMode.OUTPUTMODE_HEADPHONE;
            presets.SetCurrentIndex(3);
            maxxAudio.OutputMode = (int)eWavesOutputMode.OUTPUTMODE_EXT_SPK;
            presets.SetCurrentIndex(2);

            maxxAudio.OutputMode = (int)eWavesOutputMode.OUTPUTMODE_HEADPHONE;
            Assert.Equal(3, presets.GetCurrentIndex());
            Assert.Equal((int)eWavesOutputMode.OUTPUTMODE_HEADPHONE, maxxAudio.OutputMode);
            maxxAudio.OutputMode = (int)eWavesOutputMode.OUTPUTMODE_EXT_SPK;
            // Switching back restores that mode's own index, not the last index that was set.
            Assert.Equal(2, presets.GetCurrentIndex());
        }
    }
}
