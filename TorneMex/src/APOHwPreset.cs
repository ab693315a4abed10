using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Text;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// The codec's hardware EQ presets. The OEM configures one preset list (IDTHWPRESETLIST) per
    /// output path, speakers (path 0) and headphones (path 1); the path in use follows the render
    /// jack status, so the names change when headphones are plugged in or pulled out.
    /// </summary>
    public class APOHwPreset : IDTAPO
    {
        private const string Group = "HWPreset";
        private const byte PathSpeaker = 0;
        private const byte PathHeadphone = 1;

        private IHWPresetCtrls _HWPresetCtrls;
        private byte _Path;

        internal APOHwPreset(ZALNORIADevice device, string name) : base(device, name)
        {
            _HWPresetCtrls = new _HWPresetCtrls() as IHWPresetCtrls;
            _Path = CurrentPath();
            foreach (ZALNORIAPort port in device.PortList)
                port.JackSenseChanged += new EventHandler(OnJackSenseChanged);
        }

        private byte CurrentPath()
        {
            byte status;
            return (_HWPresetCtrls.GetRenderJackStatus(out status) == 0 && status != 0) ? PathHeadphone : PathSpeaker;
        }

        private void OnJackSenseChanged(object sender, EventArgs e)
        {
            byte path = CurrentPath();
            if (path == _Path)
                return;
            _Path = path;
            RaisePropertyChanged("PresetNames", "PresetIndex");
        }

        /// <summary>
        /// The configured list of the current path: the OEM stores the lists one after another
        /// as a binary value.
        /// </summary>
        private IDTHWPRESETLIST? CurrentList()
        {
            object data;
            if (Device.DEPortal.Storage.GetStorageBinary(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, "", "Config_HWPresetList", out data) != 0)
                return null;
            byte[] bytes = (byte[])data;
            int size = Marshal.SizeOf(typeof(IDTHWPRESETLIST));
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                for (int offset = 0; offset + size <= bytes.Length; offset += size)
                {
                    Marshal.Copy(bytes, offset, buffer, size);
                    IDTHWPRESETLIST list = (IDTHWPRESETLIST)Marshal.PtrToStructure(buffer, typeof(IDTHWPRESETLIST));
                    if (list.PathId == _Path)
                        return list;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return null;
        }

        public ObservableCollection<string> PresetNames
        {
            get
            {
                ObservableCollection<string> names = new ObservableCollection<string>();
                IDTHWPRESETLIST? list = CurrentList();
                if (list == null)
                    return names;
                int count = Math.Min((int)list.Value.HWPresetCount, IDTHWPresetDef.ZALNORIA_HWPRESET_COUNT_MAX);
                for (int i = 0; i < count; i++)
                {
                    byte[] name = list.Value.HWPresetDescription[i].HwPresetname;
                    int length = Array.IndexOf(name, (byte)0);
                    names.Add(Encoding.ASCII.GetString(name, 0, length < 0 ? name.Length : length));
                }
                return names;
            }
        }

        /// <summary>
        /// The preset chosen for the current path. Setting it applies the preset to the pin of
        /// that path.
        /// </summary>
        public int PresetIndex
        {
            get
            {
                return (int)Device.DEPortal.ReadSetting(ZALNORIA_EStorage_Settings.ZALNORIA_eUSER_STATE, ZALNORIA_EApp.ZALNORIA_eApp_UI, Group, "PresetIndex" + _Path, 0);
            }
            set
            {
                ObservableCollection<string> names = PresetNames;
                ulong pinConfigHP, pinConfigSpeaker;
                _HWPresetCtrls.GetPinConfig(out pinConfigHP, out pinConfigSpeaker);
                if (_HWPresetCtrls.ApplyHWPreset(_Path == PathHeadphone ? pinConfigHP : pinConfigSpeaker, (byte)names[value].Length, names[value]) != 0)
                    return;
                Device.DEPortal.Storage.SetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eUSER_STATE, ZALNORIA_EApp.ZALNORIA_eApp_UI, Group, "PresetIndex" + _Path, (uint)value);
                RaisePropertyChanged("PresetIndex");
            }
        }

        public bool BeatsOn
        {
            get
            {
                return Device.DEPortal.ReadSetting(ZALNORIA_EStorage_Settings.ZALNORIA_eUSER_STATE, ZALNORIA_EApp.ZALNORIA_eApp_UI, Group, "BeatsOn", 0) != 0;
            }
            set
            {
                Device.DEPortal.Storage.SetStorageInteger(ZALNORIA_EStorage_Settings.ZALNORIA_eUSER_STATE, ZALNORIA_EApp.ZALNORIA_eApp_UI, Group, "BeatsOn", value ? 1u : 0u);
                RaisePropertyChanged("BeatsOn");
            }
        }

        internal override void Restore()
        {
            // The path's first preset, when the OEM configured a list for it.
            if (PresetNames.Count > 0)
                PresetIndex = 0;
            BeatsOn = false;
        }
    }
}
