namespace TorneMex
{
    /// <summary>
    /// The SonicFocus effect of a render endpoint, through the SonicFocus library: power,
    /// adaptive volume, the music, movie or game preset and the bass (contrast) control. The
    /// library is started for this endpoint when the effect is created.
    /// </summary>
    public class IDTAPOSonicFocus : IDTAPO
    {
        private const int SF_TYPE_ADAPTIVEVOLUME = 4;

        private static readonly string[] Values = { "SFPower", "SFAvPower", "SFMusic", "SFMovie", "SFGame", "SFContrast" };

        private SonicFocusAPI _SonicFocus;

        internal IDTAPOSonicFocus(ZALNORIADevice device, string name) : base(device, name)
        {
            _SonicFocus = new SonicFocusAPI();
            _SonicFocus.Init();
            int index = _SonicFocus.GetPlaybackDeviceIndex(device.DeviceID);
            if (index >= 0)
                _SonicFocus.SetSelectedPlaybackDevice(index);
        }

        /// <summary>
        /// The index of the user control of that type, or -1 when the library has none.
        /// </summary>
        private int FindUserControl(int controlType)
        {
            int count = _SonicFocus.GetNumUserControls();
            for (int index = 0; index < count; index++)
            {
                int type, maxValue;
                _SonicFocus.GetUserControlInfo(index, out type, out maxValue);
                if (type == controlType)
                    return index;
            }
            return -1;
        }

        private void SetPreset(SFPresetNum preset, bool value)
        {
            if (value)
            {
                _SonicFocus.SetPreset(preset);
                RaisePropertyChanged("SFMusic", "SFMovie", "SFGame", "SFContrast", "SFAvPower");
            }
        }

        public bool SFPower
        {
            get { return _SonicFocus.GetPower() == (int)SFPowerMode.SF_POWER_ON; }
            set
            {
                _SonicFocus.SetPower(value ? SFPowerMode.SF_POWER_ON : SFPowerMode.SF_POWER_OFF);
                RaisePropertyChanged("SFPower");
            }
        }

        public bool SFAvPower
        {
            get
            {
                int index = FindUserControl(SF_TYPE_ADAPTIVEVOLUME);
                return index >= 0 && _SonicFocus.GetUserControlValue(index) > 0;
            }
            set
            {
                int index = FindUserControl(SF_TYPE_ADAPTIVEVOLUME);
                if (index >= 0)
                    _SonicFocus.SetUserControlValue(index, value ? 1 : 0);
                RaisePropertyChanged("SFAvPower");
            }
        }

        public bool SFMusic
        {
            get { return _SonicFocus.GetPreset() == (int)SFPresetNum.SF_PRESET_MUSIC; }
            set { SetPreset(SFPresetNum.SF_PRESET_MUSIC, value); }
        }

        public bool SFMovie
        {
            get { return _SonicFocus.GetPreset() == (int)SFPresetNum.SF_PRESET_MOVIE; }
            set { SetPreset(SFPresetNum.SF_PRESET_MOVIE, value); }
        }

        public bool SFGame
        {
            get { return _SonicFocus.GetPreset() == (int)SFPresetNum.SF_PRESET_GAME; }
            set { SetPreset(SFPresetNum.SF_PRESET_GAME, value); }
        }

        /// <summary>
        /// The bass (vocal clarity) control; 0 when the library has none.
        /// </summary>
        public int SFContrast
        {
            get
            {
                int value = _SonicFocus.GetContrast();
                return value < 0 ? 0 : value;
            }
            set
            {
                _SonicFocus.SetContrast(value);
                RaisePropertyChanged("SFContrast");
            }
        }

        /// <summary>
        /// Puts the current preset's controls back to the library's values for it.
        /// </summary>
        public void SFReset()
        {
            _SonicFocus.ResetPreset();
            RaisePropertyChanged(Values);
        }

        /// <summary>
        /// Keeps the current controls as the current preset.
        /// </summary>
        public void SFSave()
        {
            _SonicFocus.SavePreset();
        }

        internal override void Restore()
        {
            SFReset();
        }
    }
}
