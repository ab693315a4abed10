namespace TorneMex
{
    using Microsoft.Win32;
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using System.Text;

    public class WavesCustomPresetObj
    {
        private int _factoryPresetCount;
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER holding user presets ("Presets{type}") and the
        /// chosen preset per output ("CurrentPreset{output},{type}").
        /// </summary>
        private static string _RegKey = @"Software\ZALNORIA\MaxxAudio\Main";
        private MaxxAudioAPI _MaxxAudio;
        private const int MAAP_CENTER_ACTIVE = 150;
        private const int MAAP_IVOLUME_ACTIVE = 20;
        private const int MAAP_IVOLUME_LEVELER_SELECT = 0x1a;
        private const int MAAP_LEVELER_ACTIVE = 0x99;
        private const int MAAP_MAXX_3D_ACTIVE = 13;
        private const int MAAP_MAXX_3D_EFFECT = 10;
        private const int MAAP_MAXX_BASS_ACTIVE = 6;
        private const int MAAP_MAXX_BASS_EFFECT = 4;
        private const int MAAP_MAXX_HF_ACTIVE = 9;
        private const int MAAP_MAXX_HF_EFFECT = 7;
        private const int MAAP_SOUND_MODE = -2;
        private int _outputMode;
        private int _soundMode;
        private int _presetType;
        private int _currentIndex;
        /// <summary>
        /// Factory presets always occupy the first _factoryPresetCount slots; user presets follow
        /// them, and only those are saved or deletable.
        /// </summary>
        public ObservableCollection<WavesCustomPreset> _wcpCollection;
        public int[] s_anMainPreset;

        internal WavesCustomPresetObj(MaxxAudioAPI maxxAudio)
        {
            this._wcpCollection = new ObservableCollection<WavesCustomPreset>();
            this._outputMode = -1;
            this._soundMode = -1;
            this._presetType = -1;
            this._currentIndex = -1;
            // Order of parameter IDs in every factory preset: slot 0 is the sound mode, whose
            // value is the preset's own index rather than a driver default.
            this.s_anMainPreset = new int[11];
            this._MaxxAudio = maxxAudio;
            this.s_anMainPreset[0] = -2;
            this.s_anMainPreset[1] = 20;
            this.s_anMainPreset[2] = 0x1a;
            this.s_anMainPreset[3] = 6;
            this.s_anMainPreset[4] = 4;
            this.s_anMainPreset[5] = 9;
            this.s_anMainPreset[6] = 7;
            this.s_anMainPreset[7] = 13;
            this.s_anMainPreset[8] = 10;
            this.s_anMainPreset[9] = 150;
            this.s_anMainPreset[10] = 0x99;
        }

        public void Clear()
        {
            // The parameter collections are reference objects that copies of a preset share, so
            // they are emptied as well as the list.
            foreach (WavesCustomPreset preset in this._wcpCollection)
            {
                preset.ocParameters.Clear();
            }
            this._wcpCollection.Clear();
        }

        public int GetCount()
        {
            return this._wcpCollection.Count;
        }

        public WavesCustomPreset GetCurrentPreset()
        {
            // A blank preset with an empty name is returned when no index is selected; callers can
            // test the name for "none".
            WavesCustomPreset preset = new WavesCustomPreset
            {
                bLabelsCount = 0,
                strPresetName = "",
                uParameterCount = 0,
                ocParameters = new ObservableCollection<WavesCustomParameter>()
            };
            if ((this._currentIndex >= 0) && (this._currentIndex < this._wcpCollection.Count))
            {
                preset = this._wcpCollection[this._currentIndex];
            }
            return preset;
        }

        public int GetCurrentIndex()
        {
            return this._currentIndex;
        }

        public int GetFactoryCount()
        {
            return this._factoryPresetCount;
        }

        public void FactorySettingsUpdated(IntPtr wfx)
        {
            // Assumes the first CUSTOM_SOUNDMODE entries are factory presets, each holding 11
            // parameters in s_anMainPreset order.
            for (int i = 0; i < Convert.ToInt32(eWavesSoundMode.CUSTOM_SOUNDMODE); i++)
            {
                WavesCustomPreset preset = this._wcpCollection[i];
                for (int j = 0; j < 11; j++)
                {
                    WavesCustomParameter parameter = preset.ocParameters[j];
                    if (j == 0)
                    {
                        parameter.uParameterIndex = this.s_anMainPreset[j];
                        parameter.uParameterValue = i;
                    }
                    else
                    {
                        double nPPValue = 0.0;
                        uint param = Convert.ToUInt32(this.s_anMainPreset[j]);
                        this._MaxxAudio.PresetGetDefaultParameter(wfx, param, out nPPValue, this._outputMode, i);
                        parameter.uParameterIndex = this.s_anMainPreset[j];
                        parameter.uParameterValue = Convert.ToInt32(nPPValue);
                    }
                    // The preset and parameter are value copies, so each must be written back into
                    // its collection for the change to stick.
                    preset.ocParameters[j] = parameter;
                }
                this._wcpCollection[i] = preset;
            }
        }

        public WavesCustomPreset FindPreset(string strName, out int pnIndexFound)
        {
            int num = 0;
            WavesCustomPreset preset = new WavesCustomPreset {
                bLabelsCount = 0,
                strPresetName = "",
                uParameterCount = 0,
                ocParameters = new ObservableCollection<WavesCustomParameter>()
            };
            foreach (WavesCustomPreset preset2 in this._wcpCollection)
            {
                // Case-insensitive match, so "Rock" and "rock" count as the same preset.
                if (string.Compare(preset2.strPresetName, strName, true) == 0)
                {
                    pnIndexFound = num;
                    return preset2;
                }
                num++;
            }
            // Not found gives index -1 and a blank preset whose name is empty.
            pnIndexFound = -1;
            return preset;
        }

        public WavesCustomPreset GetPreset(int nIndex)
        {
            WavesCustomPreset preset = new WavesCustomPreset {
                bLabelsCount = 0,
                strPresetName = "",
                uParameterCount = 0,
                ocParameters = new ObservableCollection<WavesCustomParameter>()
            };
            // An index at or beyond the count yields the blank preset.
            if (nIndex < this._wcpCollection.Count)
            {
                preset = this._wcpCollection[nIndex];
            }
            return preset;
        }

        public bool LoadAll(IntPtr wfx, int nPresetType)
        {
            this.Clear();
            this._factoryPresetCount = 0;
            this._presetType = nPresetType;
            // Output and sound mode must be read first: the factory load and registry value names
            // both depend on the output mode.
            this._MaxxAudio.PresetGetActive(wfx, out this._outputMode, out this._soundMode);
            if (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == nPresetType)
            {
                this.LoadFactory_Main(wfx);
            }
            // Only main presets keep a separate choice per output mode; other types share the slot
            // 0 entry.
            int num = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? this._outputMode : 0;
            string name = string.Format("CurrentPreset{0},{1}", num, this._presetType);
            RegistryKey key = Registry.CurrentUser;
            RegistryKey key2 = key.OpenSubKey(_RegKey, true);
            if (key2 == null)
            {
                key2 = key.CreateSubKey(_RegKey);
                // With no stored choice, the driver's active sound mode is the starting selection.
                this._currentIndex = this._soundMode;
            }
            else
            {
                object obj2 = key2.GetValue(name, -1);
                if (Convert.ToInt32(obj2) == -1)
                {
                    this._currentIndex = this._soundMode;
                }
            }
            key2.Close();
            name = string.Format("Presets{0}", this._presetType);
            this.LoadPresetsFromRegistry(name, false);
            // Re-reads the stored selection for the current output mode, replacing any index set
            // above.
            this.OutputModeUpdated(this._outputMode);
            return true;
        }

        public void LoadFactory_Main(IntPtr wfx)
        {
            byte[] buffer = new byte[200];
            char[] chArray = new char[200];
            int nSoundIndex = 0;
            // Asks the driver for names by rising index until it reports none, so the number of
            // factory presets comes from the driver.
            while (this._MaxxAudio.PresetGetName(wfx, buffer, 200, this._outputMode, nSoundIndex, 0))
            {
                int num2;
                WavesCustomPreset preset;
                preset.ocParameters = new ObservableCollection<WavesCustomParameter>();
                preset.strPresetName = "";
                // The name runs up to the first NUL byte, one byte per character; with no NUL in
                // the 200 bytes the name stays empty.
                for (num2 = 0; num2 < 200; num2++)
                {
                    chArray[num2] = Convert.ToChar(buffer[num2]);
                    if (chArray[num2] == '\0')
                    {
                        string str = new string(chArray);
                        int index = str.IndexOf('\0');
                        preset.strPresetName = str.Remove(index);
                        break;
                    }
                }
                // The first four factory presets get fixed resource-ID names in place of the
                // driver's names.
                if (nSoundIndex == 0)
                {
                    preset.strPresetName = "IDS_NETGUI_WAVES_MOVIE";
                }
                if (nSoundIndex == 1)
                {
                    preset.strPresetName = "IDS_DOLBY_PROLOGIC_MUSIC";
                }
                if (nSoundIndex == 2)
                {
                    preset.strPresetName = "IDS_PCEE_VOICE";
                }
                if (nSoundIndex == 3)
                {
                    preset.strPresetName = "IDS_NETGUI_WAVES_GAME";
                }
                WavesCustomParameter parameter;
                for (num2 = 0; num2 < 11; num2++)
                {
                    if (num2 == 0)
                    {
                        parameter.uParameterIndex = this.s_anMainPreset[num2];
                        parameter.uParameterValue = nSoundIndex;
                    }
                    else
                    {
                        double nPPValue = 0.0;
                        uint param = Convert.ToUInt32(this.s_anMainPreset[num2]);
                        this._MaxxAudio.PresetGetDefaultParameter(wfx, param, out nPPValue, this._outputMode, nSoundIndex);
                        parameter.uParameterIndex = this.s_anMainPreset[num2];
                        parameter.uParameterValue = Convert.ToInt32(nPPValue);
                    }
                    preset.ocParameters.Add(parameter);
                }
                // After the loop num2 is 11, the number of parameters added.
                preset.uParameterCount = num2;
                preset.bLabelsCount = 0;
                this._wcpCollection.Add(preset);
                nSoundIndex++;
            }
            // Everything added so far is factory; later additions count as user presets.
            this._factoryPresetCount = nSoundIndex;
        }

        /// <summary>
        /// Reads the binary layout written by SaveAll: "FCPR", one version byte, int32 preset
        /// count, then per preset a UTF-16 name ended by a 0xFF byte, a label-count byte, an int32
        /// parameter count and that many (int32 index, int32 value) pairs.
        /// </summary>
        public void LoadPresetsFromRegistry(string strEntry, bool bLoadAsFactory)
        {
            RegistryKey key = Registry.CurrentUser;
            RegistryKey key2 = key.OpenSubKey(_RegKey, true);
            object obj2 = key2.GetValue(strEntry);
            key2.Close();
            if (obj2 != null)
            {
                int nSrcIndex = 0;
                int ndx = 0;
                byte[] objA = (byte[]) obj2;
                // Values shorter than 4 bytes or without the "FCPR" tag, such as the 4 zero bytes
                // SaveAll writes when there are no user presets, load nothing.
                if (objA.Length >= 4)
                {
                    char[] chArray = new char[4];
                    for (ndx = 0; ndx < 4; ndx++)
                    {
                        chArray[ndx] = Convert.ToChar(objA[ndx]);
                    }
                    if (((chArray[0] == 'F') && (chArray[1] == 'C')) && ((chArray[2] == 'P') && (chArray[3] == 'R')))
                    {
                        nSrcIndex += 4;
                        // Skips the version byte without checking it.
                        nSrcIndex++;
                        int num3 = BitConverter.ToInt32(objA, nSrcIndex);
                        nSrcIndex += 4;
                        byte[] buffer = new byte[objA.Length];
                        for (int i = 0; i < num3; i++)
                        {
                            WavesCustomPreset preset = new WavesCustomPreset {
                                ocParameters = new ObservableCollection<WavesCustomParameter>()
                            };
                            // The name runs to the 0xFF byte that ends it. Only the first byte of
                            // each UTF-16 character is tested, so a 0xFF second byte, as in the
                            // fullwidth forms, stays part of the name.
                            for (ndx = 0; nSrcIndex + ndx < objA.Length; ndx++)
                            {
                                buffer[ndx] = objA[nSrcIndex + ndx];
                                if ((ndx % 2 == 0) && (buffer[ndx] == Convert.ToByte(0xff)))
                                {
                                    preset.strPresetName = Encoding.Unicode.GetString(buffer, 0, ndx);
                                    nSrcIndex = (ndx + nSrcIndex) + 1;
                                    break;
                                }
                            }
                            preset.bLabelsCount = objA[nSrcIndex];
                            nSrcIndex++;
                            preset.uParameterCount = BitConverter.ToInt32(objA, nSrcIndex);
                            nSrcIndex += 4;
                            for (ndx = 0; ndx < preset.uParameterCount; ndx++)
                            {
                                WavesCustomParameter parameter = new WavesCustomParameter();
                                parameter.uParameterIndex = BitConverter.ToInt32(objA, nSrcIndex);
                                nSrcIndex += 4;
                                parameter.uParameterValue = BitConverter.ToInt32(objA, nSrcIndex);
                                nSrcIndex += 4;
                                preset.ocParameters.Add(parameter);
                            }
                            this._wcpCollection.Add(preset);
                        }
                    }
                }
            }
        }

        public void OutputModeUpdated(int nOutputMode)
        {
            this._outputMode = nOutputMode;
            int num = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? this._outputMode : 0;
            string name = string.Format("CurrentPreset{0},{1}", num, this._presetType);
            RegistryKey key = Registry.CurrentUser;
            RegistryKey key2 = key.OpenSubKey(_RegKey, true);
            // A missing value reads as -1, meaning no stored choice.
            object obj2 = key2.GetValue(name, -1);
            key2.Close();
            this._currentIndex = Convert.ToInt32(obj2);
            // An empty list forces index 0; otherwise a negative stored value falls back to the
            // driver's sound mode.
            if (this._wcpCollection.Count > 0)
            {
                if (this._currentIndex < 0)
                {
                    this._currentIndex = this._soundMode;
                }
            }
            else
            {
                this._currentIndex = 0;
            }
        }

        public bool SaveAll()
        {
            byte[] value = new byte[4];
            bool flag = false;
            // Stores the current selection for the current output mode before writing the presets.
            this.SetCurrentIndex(this._currentIndex);
            RegistryKey key = Registry.CurrentUser;
            RegistryKey key2 = key.OpenSubKey(_RegKey, true);
            string name = string.Format("Presets{0}", this._presetType);
            // Overwrites the preset value first so that, with no user presets, the old list is
            // replaced by 4 zero bytes and nothing reloads.
            key2.SetValue(name, value, RegistryValueKind.Binary);
            key2.Close();
            if (this._wcpCollection.Count > this._factoryPresetCount)
            {
                int num = this._wcpCollection.Count - this._factoryPresetCount;
                int num2 = 0;
                int index = 0;
                int startIndex = 0;
                // Size pass: for each user preset, UTF-16 name bytes, 1 for the 0xFF end marker,
                // the label-count and parameter-count fields, and the parameter structs.
                for (index = 0; index < num; index++)
                {
                    WavesCustomPreset preset = this._wcpCollection[this._factoryPresetCount + index];
                    string s = preset.strPresetName;
                    byte[] bytes = Encoding.Unicode.GetBytes(s);
                    num2 += bytes.Length;
                    num2++;
                    num2 += Marshal.SizeOf(preset.bLabelsCount);
                    num2 += Marshal.SizeOf(preset.uParameterCount);
                    int count = preset.ocParameters.Count;
                    // Reads ocParameters[0], so each user preset is expected to hold at least one
                    // parameter.
                    num2 += count * Marshal.SizeOf(preset.ocParameters[0]);
                }
                // Adds room for the header: 4 tag bytes, 1 version byte and the int32 count.
                num2 += 10;
                // Rounds up to a multiple of 4 and always adds space: 37 becomes 40, 40 becomes
                // 44.
                num2 = (num2 + 4) / 4;
                num2 *= 4;
                byte[] dst = new byte[num2];
                char[] chArray = new char[] { 'F', 'C', 'P', 'R' };
                for (index = 0; index < 4; index++)
                {
                    dst[index] = Convert.ToByte(chArray[index]);
                }
                startIndex += 4;
                // Format version byte; the loader skips it.
                dst[startIndex] = 1;
                startIndex++;
                value = BitConverter.GetBytes(num);
                for (index = 0; index < 4; index++)
                {
                    dst[startIndex + index] = value[index];
                }
                startIndex += 4;
                index = 0;
                while (index < num)
                {
                    WavesCustomPreset preset2 = this._wcpCollection[this._factoryPresetCount + index];
                    string strPresetName = preset2.strPresetName;
                    byte[] sourceArray = Encoding.Unicode.GetBytes(strPresetName);
                    int num6 = 0;
                    for (num6 = 0; num6 < sourceArray.Length; num6++)
                    {
                        dst[startIndex + num6] = sourceArray[num6];
                    }
                    startIndex += sourceArray.Length;
                    // 0xFF marks the end of the name, as LoadPresetsFromRegistry expects.
                    dst[startIndex] = Convert.ToByte(0xff);
                    startIndex++;
                    dst[startIndex] = preset2.bLabelsCount;
                    startIndex++;
                    value = BitConverter.GetBytes(preset2.uParameterCount);
                    for (num6 = 0; num6 < 4; num6++)
                    {
                        dst[startIndex + num6] = value[num6];
                    }
                    startIndex += 4;
                    int num7 = preset2.ocParameters.Count;
                    for (num6 = 0; num6 < num7; num6++)
                    {
                        WavesCustomParameter parameter = preset2.ocParameters[num6];
                        value = BitConverter.GetBytes(parameter.uParameterIndex);
                        int num9;
                        for (num9 = 0; num9 < 4; num9++)
                        {
                            dst[startIndex + num9] = value[num9];
                        }
                        startIndex += 4;
                        value = BitConverter.GetBytes(parameter.uParameterValue);
                        for (num9 = 0; num9 < 4; num9++)
                        {
                            dst[startIndex + num9] = value[num9];
                        }
                        startIndex += 4;
                    }
                    index++;
                }
                RegistryKey key3 = Registry.CurrentUser;
                RegistryKey key4 = key3.OpenSubKey(_RegKey, true);
                string str3 = string.Format("Presets{0}", this._presetType);
                key4.SetValue(str3, dst, RegistryValueKind.Binary);
                key4.Close();
                flag = true;
            }
            return flag;
        }

        public void SetCurrentOutputMode(int nOutputMode)
        {
            this._outputMode = nOutputMode;
        }

        public void UpdateAllOutputIndex(int nIndex)
        {
            this._currentIndex = nIndex;
            // Writes the same index for every output mode from 0 to OUTPUTMODE_LARGE_EXT_SPK; for
            // non-main types each write goes to the same slot 0 value.
            uint num2 = Convert.ToUInt32(eWavesOutputMode.OUTPUTMODE_LARGE_EXT_SPK) + 1;
            for (int i = 0; i < num2; i++)
            {
                int num4 = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? i : 0;
                string name = string.Format("CurrentPreset{0},{1}", num4, this._presetType);
                RegistryKey key = Registry.CurrentUser;
                RegistryKey key2 = key.OpenSubKey(_RegKey, true);
                if (key2 == null)
                {
                    key2 = key.CreateSubKey(_RegKey);
                }
                key2.SetValue(name, this._currentIndex, RegistryValueKind.DWord);
                key2.Close();
            }
        }

        public void SetCurrentIndex(int nIndex)
        {
            this._currentIndex = nIndex;
            // Main presets record the selection under the current output mode, so set that mode
            // before calling.
            int num = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? this._outputMode : 0;
            string name = string.Format("CurrentPreset{0},{1}", num, this._presetType);
            RegistryKey key = Registry.CurrentUser;
            RegistryKey key2 = key.OpenSubKey(_RegKey, true);
            if (key2 == null)
            {
                key2 = key.CreateSubKey(_RegKey);
            }
            key2.SetValue(name, this._currentIndex, RegistryValueKind.DWord);
            key2.Close();
        }

        public int AddPreset(WavesCustomPreset newPreset)
        {
            int num;
            // An empty returned name means no preset of that name exists; with a duplicate name
            // nothing is added and the existing index is returned.
            if (this.FindPreset(newPreset.strPresetName, out num).strPresetName == "")
            {
                this._wcpCollection.Add(newPreset);
                // The new preset becomes the current one but is not stored in the registry until
                // SaveAll or SetCurrentIndex.
                num = this._wcpCollection.IndexOf(newPreset);
                this._currentIndex = num;
            }
            return num;
        }

        public bool DeletePreset(int nIndex)
        {
            WavesCustomPreset preset = this.GetPreset(nIndex);
            // Factory presets and indices that give the blank preset are refused.
            if ((nIndex >= this._factoryPresetCount) && (preset.strPresetName != ""))
            {
                this._wcpCollection.RemoveAt(nIndex);
                // A selection after the removed preset moves down with it, and that is stored.
                if (nIndex < this._currentIndex)
                {
                    this.SetCurrentIndex(this._currentIndex - 1);
                }
                // Keeps the selection within range after removal, moving it to the last preset and
                // storing that.
                if (this._currentIndex >= this._wcpCollection.Count)
                {
                    this._currentIndex = this._wcpCollection.Count - 1;
                    this.SetCurrentIndex(this._currentIndex);
                }
                return true;
            }
            return false;
        }
    }
}
