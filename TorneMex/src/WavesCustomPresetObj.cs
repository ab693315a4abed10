/*
 * Keeps the presets of one preset type in _wcpCollection, with the presets built from the API
 * object first and user presets after them, and keeps user presets and the selected index under a
 * key in the current user's registry. LoadAll is the entry point. It clears the list and asks the
 * API for the active output and sound mode. For the main type it builds the factory presets from
 * the API, then appends user presets decoded from a binary registry value and picks the current
 * index. SaveAll writes the user presets back in the layout LoadPresetsFromRegistry reads. The
 * per-output index values are named from _presetType and _outputMode, which LoadAll sets.
 */
namespace TorneMex
{
    using Microsoft.Win32;
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using System.Text;

    public class WavesCustomPresetObj
    {
        /// <summary>
        /// Count of leading entries in _wcpCollection that came from the API; entries from this
        /// index on are user presets, the only ones SaveAll writes and DeletePreset removes. It
        /// stays 0 for types other than PRESET_TYPE_MAIN.
        /// </summary>
        private int _factoryPresetCount;
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER holding both the Presets{type} blobs and the
        /// CurrentPreset{slot},{type} index values.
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
        /// <summary>
        /// These four hold -1 until LoadAll or a setter fills them; _soundMode is the fallback
        /// index when no stored selection exists.
        /// </summary>
        private int _outputMode;
        private int _soundMode;
        private int _presetType;
        private int _currentIndex;
        public ObservableCollection<WavesCustomPreset> _wcpCollection;
        public int[] s_anMainPreset;

        internal WavesCustomPresetObj(MaxxAudioAPI maxxAudio)
        {
            this._wcpCollection = new ObservableCollection<WavesCustomPreset>();
            this._outputMode = -1;
            this._soundMode = -1;
            this._presetType = -1;
            this._currentIndex = -1;
            // Parameter ids in the fixed order every main preset stores them. Slot 0 carries the
            // preset's own sound index rather than an API default, so LoadFactory_Main and
            // FactorySettingsUpdated handle it apart from slots 1 to 10.
            this.s_anMainPreset = new int[11];
            this._MaxxAudio = maxxAudio;
            this.s_anMainPreset[0] = MAAP_SOUND_MODE;
            this.s_anMainPreset[1] = MAAP_IVOLUME_ACTIVE;
            this.s_anMainPreset[2] = MAAP_IVOLUME_LEVELER_SELECT;
            this.s_anMainPreset[3] = MAAP_MAXX_BASS_ACTIVE;
            this.s_anMainPreset[4] = MAAP_MAXX_BASS_EFFECT;
            this.s_anMainPreset[5] = MAAP_MAXX_HF_ACTIVE;
            this.s_anMainPreset[6] = MAAP_MAXX_HF_EFFECT;
            this.s_anMainPreset[7] = MAAP_MAXX_3D_ACTIVE;
            this.s_anMainPreset[8] = MAAP_MAXX_3D_EFFECT;
            this.s_anMainPreset[9] = MAAP_CENTER_ACTIVE;
            this.s_anMainPreset[10] = MAAP_LEVELER_ACTIVE;
        }

        public void Clear()
        {
            // WavesCustomPreset is a struct, but its ocParameters is a shared collection
            // reference, so clearing it here also empties the parameters of any preset copy a
            // caller still holds.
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
            WavesCustomPreset preset = new WavesCustomPreset
            {
                bLabelsCount = 0,
                strPresetName = "",
                uParameterCount = 0,
                ocParameters = new ObservableCollection<WavesCustomParameter>()
            };
            // Any index outside the list, including the -1 set before loading, yields an empty
            // preset named "" instead of an exception. The result is a struct copy, so changing
            // its fields does not change the stored entry.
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
            // Refreshes the parameter values of the first CUSTOM_SOUNDMODE presets, leaving their
            // names alone. It relies on those presets existing with 11 parameters each, as
            // LoadFactory_Main builds them.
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
                        // Defaults are asked for the current output mode and sound index i, so the
                        // values follow whatever mode SetCurrentOutputMode or OutputModeUpdated
                        // last set.
                        this._MaxxAudio.PresetGetDefaultParameter(wfx, param, out nPPValue, this._outputMode, i);
                        parameter.uParameterIndex = this.s_anMainPreset[j];
                        parameter.uParameterValue = Convert.ToInt32(nPPValue);
                    }
                    // Both parameter and preset are value copies, so the changed parameter must be
                    // stored back into its collection and the preset back into _wcpCollection; the
                    // latter also raises the collection's replace notification.
                    preset.ocParameters[j] = parameter;
                }
                this._wcpCollection[i] = preset;
            }
        }

        public WavesCustomPreset FindPreset(string strName, out int pnIndexFound)
        {
            int index = 0;
            WavesCustomPreset preset = new WavesCustomPreset {
                bLabelsCount = 0,
                strPresetName = "",
                uParameterCount = 0,
                ocParameters = new ObservableCollection<WavesCustomParameter>()
            };
            // The match ignores case, so "Rock" finds "ROCK"; the first match wins and its
            // position is returned. With no match the index is -1 and the empty preset named ""
            // comes back, which AddPreset tests for.
            foreach (WavesCustomPreset candidate in this._wcpCollection)
            {
                if (string.Compare(candidate.strPresetName, strName, true) == 0)
                {
                    pnIndexFound = index;
                    return candidate;
                }
                index++;
            }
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
            // An index at or past Count gives the empty preset named "", which DeletePreset uses
            // to reject indexes past the list.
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
            // The API reports the active output mode and sound mode; the output mode selects both
            // the factory defaults and the stored index slot.
            this._MaxxAudio.PresetGetActive(wfx, out this._outputMode, out this._soundMode);
            if (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == nPresetType)
            {
                this.LoadFactory_Main(wfx);
            }
            // Only the main type keeps a selection per output mode; for any other type the slot is
            // 0, so every output shares the value CurrentPreset0,{type}.
            int outputSlot = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? this._outputMode : 0;
            string name = string.Format("CurrentPreset{0},{1}", outputSlot, this._presetType);
            RegistryKey key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
            // On first run the key is created so later OpenSubKey calls find it, and the sound
            // mode serves as the starting selection.
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(_RegKey);
                this._currentIndex = this._soundMode;
            }
            else
            {
                if (Convert.ToInt32(key.GetValue(name, -1)) == -1)
                {
                    this._currentIndex = this._soundMode;
                }
            }
            key.Close();
            name = string.Format("Presets{0}", this._presetType);
            // User presets are appended after the factory ones, which keeps _factoryPresetCount as
            // the boundary between them.
            this.LoadPresetsFromRegistry(name, false);
            // This final step reads the stored index again for the active output and replaces the
            // index chosen above, falling back to the sound mode when none is stored.
            this.OutputModeUpdated(this._outputMode);
            return true;
        }

        public void LoadFactory_Main(IntPtr wfx)
        {
            byte[] buffer = new byte[200];
            char[] chArray = new char[200];
            int nSoundIndex = 0;
            // Sound indexes are asked in order from 0 until the API reports no name, so the
            // factory count equals the number of names returned.
            while (this._MaxxAudio.PresetGetName(wfx, buffer, 200, this._outputMode, nSoundIndex, 0))
            {
                int ndx;
                WavesCustomPreset preset;
                preset.ocParameters = new ObservableCollection<WavesCustomParameter>();
                preset.strPresetName = "";
                for (ndx = 0; ndx < 200; ndx++)
                {
                    // The name buffer is read one byte per character up to the first zero byte; if
                    // no zero occurs in 200 bytes the name stays "".
                    chArray[ndx] = Convert.ToChar(buffer[ndx]);
                    if (chArray[ndx] == '\0')
                    {
                        string str = new string(chArray);
                        int index = str.IndexOf('\0');
                        preset.strPresetName = str.Remove(index);
                        break;
                    }
                }
                // For sound indexes 0 to 3 the name from the API is replaced by these fixed
                // strings.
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
                for (ndx = 0; ndx < 11; ndx++)
                {
                    // Slot 0 pairs MAAP_SOUND_MODE with the sound index itself, which
                    // FactorySettingsUpdated also uses to rebuild the preset.
                    if (ndx == 0)
                    {
                        parameter.uParameterIndex = this.s_anMainPreset[ndx];
                        parameter.uParameterValue = nSoundIndex;
                    }
                    else
                    {
                        double nPPValue = 0.0;
                        uint param = Convert.ToUInt32(this.s_anMainPreset[ndx]);
                        this._MaxxAudio.PresetGetDefaultParameter(wfx, param, out nPPValue, this._outputMode, nSoundIndex);
                        parameter.uParameterIndex = this.s_anMainPreset[ndx];
                        // Convert.ToInt32 rounds a double to the nearest integer, ties to even, so
                        // a default of 2.5 becomes 2 and 3.5 becomes 4.
                        parameter.uParameterValue = Convert.ToInt32(nPPValue);
                    }
                    preset.ocParameters.Add(parameter);
                }
                // After the loop ndx is 11, the number of parameters added.
                preset.uParameterCount = ndx;
                preset.bLabelsCount = 0;
                this._wcpCollection.Add(preset);
                nSoundIndex++;
            }
            // Also set when the API returns no name at all, which leaves the count at 0.
            this._factoryPresetCount = nSoundIndex;
        }

        public void LoadPresetsFromRegistry(string strEntry, bool bLoadAsFactory)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
            // The key is opened without a null check, so this expects LoadAll or a setter to have
            // created it first.
            object stored = key.GetValue(strEntry);
            key.Close();
            if (stored != null)
            {
                int nSrcIndex = 0;
                int ndx = 0;
                byte[] data = (byte[]) stored;
                // A value shorter than four bytes or without the FCPR tag adds nothing; SaveAll
                // writes a four-byte zero value when there are no user presets, so that case loads
                // an empty user list.
                if (data.Length >= 4)
                {
                    char[] tag = new char[4];
                    for (ndx = 0; ndx < 4; ndx++)
                    {
                        tag[ndx] = Convert.ToChar(data[ndx]);
                    }
                    if (tag[0] == 'F' && tag[1] == 'C' && tag[2] == 'P' && tag[3] == 'R')
                    {
                        // Skips the four tag bytes and the single byte SaveAll always writes as 1;
                        // that byte is not checked here.
                        nSrcIndex += 4;
                        nSrcIndex++;
                        // Preset count, then per preset: UTF-16 name, 0xFF terminator, one labels
                        // byte, a parameter count, and that many index and value pairs, each
                        // number four bytes in BitConverter order.
                        int presetCount = BitConverter.ToInt32(data, nSrcIndex);
                        nSrcIndex += 4;
                        // The scratch buffer is as long as the whole blob so that any name fits.
                        byte[] buffer = new byte[data.Length];
                        for (int i = 0; i < presetCount; i++)
                        {
                            WavesCustomPreset preset = new WavesCustomPreset {
                                ocParameters = new ObservableCollection<WavesCustomParameter>()
                            };
                            // The name runs to the 0xFF byte that ends it. Only the first byte of
                            // each UTF-16 character is tested, so a 0xFF second byte, as in the
                            // fullwidth forms, stays part of the name.
                            for (ndx = 0; nSrcIndex + ndx < data.Length; ndx++)
                            {
                                buffer[ndx] = data[nSrcIndex + ndx];
                                if ((ndx % 2 == 0) && (buffer[ndx] == 0xff))
                                {
                                    preset.strPresetName = Encoding.Unicode.GetString(buffer, 0, ndx);
                                    nSrcIndex = (ndx + nSrcIndex) + 1;
                                    break;
                                }
                            }
                            // Reading resumes just past the terminator; for the name "Ab", bytes
                            // 41 00 62 00 FF, the terminator sits at offset 4 and the labels byte
                            // follows it.
                            preset.bLabelsCount = data[nSrcIndex];
                            nSrcIndex++;
                            preset.uParameterCount = BitConverter.ToInt32(data, nSrcIndex);
                            nSrcIndex += 4;
                            // The stored count, not a fixed 11, decides how many pairs are read,
                            // so user presets may have any number of parameters.
                            for (ndx = 0; ndx < preset.uParameterCount; ndx++)
                            {
                                WavesCustomParameter parameter = new WavesCustomParameter();
                                parameter.uParameterIndex = BitConverter.ToInt32(data, nSrcIndex);
                                nSrcIndex += 4;
                                parameter.uParameterValue = BitConverter.ToInt32(data, nSrcIndex);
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
            int outputSlot = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? this._outputMode : 0;
            string name = string.Format("CurrentPreset{0},{1}", outputSlot, this._presetType);
            RegistryKey key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
            // A missing value reads as -1.
            object stored = key.GetValue(name, -1);
            key.Close();
            this._currentIndex = Convert.ToInt32(stored);
            // A stored index is used as found, even past the list end; only a negative one falls
            // back to the sound mode. An empty list always gets 0.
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
            // This four-byte zero value is written first as a placeholder; it stays as the stored
            // value only when no user presets exist, so deleted presets do not reload.
            byte[] value = new byte[4];
            bool saved = false;
            // Storing the selection here means a save also records which preset is current for the
            // active output.
            this.SetCurrentIndex(this._currentIndex);
            RegistryKey key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
            string name = string.Format("Presets{0}", this._presetType);
            key.SetValue(name, value, RegistryValueKind.Binary);
            key.Close();
            // Only presets past the factory count are written, since factory presets are rebuilt
            // from the API on each load.
            if (this._wcpCollection.Count > this._factoryPresetCount)
            {
                int userCount = this._wcpCollection.Count - this._factoryPresetCount;
                int size = 0;
                int index = 0;
                int startIndex = 0;
                for (index = 0; index < userCount; index++)
                {
                    WavesCustomPreset preset = this._wcpCollection[this._factoryPresetCount + index];
                    size += Encoding.Unicode.GetBytes(preset.strPresetName).Length;
                    size++;
                    size += Marshal.SizeOf(preset.bLabelsCount);
                    size += Marshal.SizeOf(preset.uParameterCount);
                    // The parameter count is multiplied by the marshalled size of the first
                    // parameter; this sum only sizes the buffer and is not part of the stored
                    // layout.
                    size += preset.ocParameters.Count * Marshal.SizeOf(preset.ocParameters[0]);
                }
                // Ten bytes cover the tag, the flag byte and the count, with one spare byte, and
                // the total is rounded up to a multiple of four; a sum of 37 becomes 47, then (47
                // + 4) / 4 * 4 = 48.
                size += 10;
                size = (size + 4) / 4;
                size *= 4;
                byte[] data = new byte[size];
                char[] tag = new char[] { 'F', 'C', 'P', 'R' };
                for (index = 0; index < 4; index++)
                {
                    data[index] = Convert.ToByte(tag[index]);
                }
                startIndex += 4;
                // This byte is skipped on load but written as 1.
                data[startIndex] = 1;
                startIndex++;
                value = BitConverter.GetBytes(userCount);
                for (index = 0; index < 4; index++)
                {
                    data[startIndex + index] = value[index];
                }
                startIndex += 4;
                index = 0;
                while (index < userCount)
                {
                    WavesCustomPreset preset = this._wcpCollection[this._factoryPresetCount + index];
                    byte[] nameBytes = Encoding.Unicode.GetBytes(preset.strPresetName);
                    int ndx;
                    for (ndx = 0; ndx < nameBytes.Length; ndx++)
                    {
                        data[startIndex + ndx] = nameBytes[ndx];
                    }
                    startIndex += nameBytes.Length;
                    // 0xFF ends the name because a UTF-16 character written by GetBytes has no
                    // 0xFF in its first byte below code point FF; LoadPresetsFromRegistry tests
                    // only even offsets for it.
                    data[startIndex] = 0xff;
                    startIndex++;
                    data[startIndex] = preset.bLabelsCount;
                    startIndex++;
                    value = BitConverter.GetBytes(preset.uParameterCount);
                    for (ndx = 0; ndx < 4; ndx++)
                    {
                        data[startIndex + ndx] = value[ndx];
                    }
                    startIndex += 4;
                    for (ndx = 0; ndx < preset.ocParameters.Count; ndx++)
                    {
                        WavesCustomParameter parameter = preset.ocParameters[ndx];
                        value = BitConverter.GetBytes(parameter.uParameterIndex);
                        int byteIndex;
                        for (byteIndex = 0; byteIndex < 4; byteIndex++)
                        {
                            data[startIndex + byteIndex] = value[byteIndex];
                        }
                        startIndex += 4;
                        value = BitConverter.GetBytes(parameter.uParameterValue);
                        for (byteIndex = 0; byteIndex < 4; byteIndex++)
                        {
                            data[startIndex + byteIndex] = value[byteIndex];
                        }
                        startIndex += 4;
                    }
                    index++;
                }
                key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
                key.SetValue(name, data, RegistryValueKind.Binary);
                key.Close();
                saved = true;
            }
            return saved;
        }

        public void SetCurrentOutputMode(int nOutputMode)
        {
            this._outputMode = nOutputMode;
        }

        public void UpdateAllOutputIndex(int nIndex)
        {
            this._currentIndex = nIndex;
            // Every output mode from 0 to OUTPUTMODE_LARGE_EXT_SPK gets the same index; for a type
            // other than PRESET_TYPE_MAIN each pass writes the same CurrentPreset0,{type} value.
            uint outputModeCount = Convert.ToUInt32(eWavesOutputMode.OUTPUTMODE_LARGE_EXT_SPK) + 1;
            for (int i = 0; i < outputModeCount; i++)
            {
                int outputSlot = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? i : 0;
                string name = string.Format("CurrentPreset{0},{1}", outputSlot, this._presetType);
                RegistryKey key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(_RegKey);
                }
                key.SetValue(name, this._currentIndex, RegistryValueKind.DWord);
                key.Close();
            }
        }

        public void SetCurrentIndex(int nIndex)
        {
            this._currentIndex = nIndex;
            // Unlike AddPreset and DeletePreset's own index changes, this persists the index under
            // the active output slot right away.
            int outputSlot = (Convert.ToInt32(eWavesPresetType.PRESET_TYPE_MAIN) == this._presetType) ? this._outputMode : 0;
            string name = string.Format("CurrentPreset{0},{1}", outputSlot, this._presetType);
            RegistryKey key = Registry.CurrentUser.OpenSubKey(_RegKey, true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(_RegKey);
            }
            key.SetValue(name, this._currentIndex, RegistryValueKind.DWord);
            key.Close();
        }

        public int AddPreset(WavesCustomPreset newPreset)
        {
            int index;
            // A name already present, ignoring case, leaves the list and selection unchanged and
            // returns the existing preset's index; a new name is appended and becomes current
            // without being saved.
            if (this.FindPreset(newPreset.strPresetName, out index).strPresetName == "")
            {
                this._wcpCollection.Add(newPreset);
                index = this._wcpCollection.IndexOf(newPreset);
                this._currentIndex = index;
            }
            return index;
        }

        public bool DeletePreset(int nIndex)
        {
            WavesCustomPreset preset = this.GetPreset(nIndex);
            // Factory presets, below _factoryPresetCount, and indexes past the list, which
            // GetPreset returns as an empty preset named "", cannot be deleted.
            if ((nIndex >= this._factoryPresetCount) && (preset.strPresetName != ""))
            {
                this._wcpCollection.RemoveAt(nIndex);
                // A selection after the removed preset moves down with it, and that is stored.
                if (nIndex < this._currentIndex)
                {
                    this.SetCurrentIndex(this._currentIndex - 1);
                }
                // Deleting the last entry while it is current pulls the selection back; with six
                // presets and current index 5, deleting 5 leaves five presets and current index 4,
                // which is stored.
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
