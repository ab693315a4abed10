using System.ComponentModel;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// An effect (APO) the driver runs on one endpoint. Values that no interface of the effect's
    /// own holds are kept in the SKPI store, per endpoint and effect.
    /// </summary>
    public abstract class IDTAPO : INotifyPropertyChanged
    {
        /// <summary>
        /// Created by the SkpiStorage getter on first use and then reused for every value of this
        /// effect.
        /// </summary>
        private ISkpiStorageCtrl _SkpiStorage;

        public event PropertyChangedEventHandler PropertyChanged;

        internal IDTAPO(ZALNORIADevice device, string name)
        {
            this.Device = device;
            this.Name = name;
        }

        /// <summary>
        /// Creates the effect of that name, or null for an effect the panel does not handle.
        /// </summary>
        internal static IDTAPO Create(ZALNORIADevice device, string name)
        {
            // Names match exactly and case-sensitively. An unknown name gives null, so callers
            // must skip null rather than call into it.
            switch (name)
            {
                case "Speex": return new IDTAPOSpeex(device, name);
                case "BeamForming": return new IDTAPOBeamForming(device, name);
                case "FarField": return new IDTAPOFarField(device, name);
                case "Andrea": return new IDTAPOAndrea(device, name);
                case "SonicFocus": return new IDTAPOSonicFocus(device, name);
                case "MaxxAudio": return new IDTAPOMaxxAudio(device, name);
                case "SRS": return new IDTAPOSRS(device, name);
                case "HWPreset": return new APOHwPreset(device, name);
                default: return null;
            }
        }

        public string Name { get; private set; }

        internal ZALNORIADevice Device { get; private set; }

        /// <summary>
        /// Puts the effect's values back to their defaults.
        /// </summary>
        internal abstract void Restore();

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // The handler is copied first, so an unsubscribe between the null check and the calls
            // cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null)
                return;
            // One event per name, in the order given. With no names, nothing is raised.
            foreach (string propertyName in propertyNames)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private ISkpiStorageCtrl SkpiStorage
        {
            get
            {
                if (_SkpiStorage == null)
                    _SkpiStorage = new _SkpiStorageCtrl() as ISkpiStorageCtrl;
                return _SkpiStorage;
            }
        }

        private ZALNORIA_eSkpiStorageSettings SkpiSettings
        {
            // Render and capture effects are kept in separate scopes, so the same value name on a
            // render and a capture endpoint does not collide.
            get { return Device.IsRenderDevice ? ZALNORIA_eSkpiStorageSettings.ZALNORIA_eAPO_Render : ZALNORIA_eSkpiStorageSettings.ZALNORIA_eAPO_Capture; }
        }

        protected uint GetSkpiValue(string valueName)
        {
            uint value;
            // A failed read gives 0, the same as a stored 0. Every boolean built on it therefore
            // reads off when nothing has been stored yet.
            return SkpiStorage.GetSkpiInteger(SkpiSettings, Device.DeviceID, ZALNORIA_eApoType.ZALNORIA_ePlugin, Name, valueName, out value) == 0 ? value : 0;
        }

        /// <summary>
        /// Stores the value, then tells the listeners of every property it changes.
        /// </summary>
        protected void SetSkpiValue(string valueName, uint value, params string[] changedProperties)
        {
            // Listeners are told whatever SetSkpiInteger returns.
            SkpiStorage.SetSkpiInteger(SkpiSettings, Device.DeviceID, ZALNORIA_eApoType.ZALNORIA_ePlugin, Name, valueName, value);
            RaisePropertyChanged(changedProperties);
        }

        protected bool IsAvailable(string key)
        {
            // Availability comes from the driver's configuration keys, not from the effect.
            return Device.DEPortal.IsAvailable(key);
        }
    }

    /// <summary>
    /// Speex noise suppression and echo cancellation of a capture endpoint.
    /// </summary>
    public class IDTAPOSpeex : IDTAPO
    {
        private ISpeex _Speex;

        internal IDTAPOSpeex(ZALNORIADevice device, string name) : base(device, name)
        {
            _Speex = new _Speex() as ISpeex;
            // Binds the Speex object to this endpoint's driver handle before any get or put.
            _Speex.Init(device.DeviceHandle);
        }

        public bool SpeexNS
        {
            // A failed read counts as off.
            get { uint value; return _Speex.get_NSEnable(out value) == 0 && value != 0; }
            set { _Speex.put_NSEnable(value ? 1u : 0u); RaisePropertyChanged("SpeexNS"); }
        }

        public bool SpeexAEC
        {
            get { uint value; return _Speex.get_AECEnable(out value) == 0 && value != 0; }
            set { _Speex.put_AECEnable(value ? 1u : 0u); RaisePropertyChanged("SpeexAEC"); }
        }

        public bool SpeexNSAvailable
        {
            get { return IsAvailable("Config_SpeexNSAvailable"); }
        }

        public bool SpeexAECAvailable
        {
            get { return IsAvailable("Config_SpeexAECAvailable"); }
        }

        internal override void Restore()
        {
            // Going through the setters raises the change events as well.
            SpeexNS = false;
            SpeexAEC = false;
        }
    }

    /// <summary>
    /// Beam forming of a microphone array: on or off, in its light or aggressive mode.
    /// </summary>
    public class IDTAPOBeamForming : IDTAPO
    {
        /// <summary>
        /// Mode 0, written by Restore, matches neither constant, so both LightBeamForming and
        /// AggressiveBeamForming then read false.
        /// </summary>
        private const uint ModeLight = 1;
        private const uint ModeAggressive = 2;

        internal IDTAPOBeamForming(ZALNORIADevice device, string name) : base(device, name)
        {
        }

        public bool Enable
        {
            get { return GetSkpiValue("Enable") != 0; }
            set { SetSkpiValue("Enable", value ? 1u : 0u, "Enable"); }
        }

        public bool LightBeamForming
        {
            get { return GetSkpiValue("Mode") == ModeLight; }
            // Setting false does nothing; a mode is left only by choosing the other one. One write
            // flips both flags, so both are raised.
            set { if (value) SetSkpiValue("Mode", ModeLight, "LightBeamForming", "AggressiveBeamForming"); }
        }

        public bool AggressiveBeamForming
        {
            get { return GetSkpiValue("Mode") == ModeAggressive; }
            set { if (value) SetSkpiValue("Mode", ModeAggressive, "LightBeamForming", "AggressiveBeamForming"); }
        }

        public bool LightBFAvailable
        {
            get { return IsAvailable("Config_LightBFAvailable"); }
        }

        public bool AggressiveBFAvailable
        {
            get { return IsAvailable("Config_AggressiveBFAvailable"); }
        }

        internal override void Restore()
        {
            SetSkpiValue("Enable", 0, "Enable");
            SetSkpiValue("Mode", 0, "LightBeamForming", "AggressiveBeamForming");
        }
    }

    /// <summary>
    /// Far-field pickup of a microphone.
    /// </summary>
    public class IDTAPOFarField : IDTAPO
    {
        internal IDTAPOFarField(ZALNORIADevice device, string name) : base(device, name)
        {
        }

        public bool Enable
        {
            get { return GetSkpiValue("Enable") != 0; }
            set { SetSkpiValue("Enable", value ? 1u : 0u, "Enable"); }
        }

        internal override void Restore()
        {
            Enable = false;
        }
    }

    /// <summary>
    /// Andrea recording effects: PureAudio noise cancelling, speakerphone echo cancelling and
    /// beam forming, light or aggressive.
    /// </summary>
    public class IDTAPOAndrea : IDTAPO
    {
        /// <summary>
        /// Each string is both an SKPI value name and a property name. Restore raises each one as a
        /// change, so they must match the properties exactly.
        /// </summary>
        private static readonly string[] Values = { "PureAudio", "Speakerphone", "MasterBeam", "LightBeam", "AggresiveBeam" };

        internal IDTAPOAndrea(ZALNORIADevice device, string name) : base(device, name)
        {
        }

        public bool PureAudio
        {
            get { return GetSkpiValue("PureAudio") != 0; }
            set { SetSkpiValue("PureAudio", value ? 1u : 0u, "PureAudio"); }
        }

        public bool Speakerphone
        {
            get { return GetSkpiValue("Speakerphone") != 0; }
            set { SetSkpiValue("Speakerphone", value ? 1u : 0u, "Speakerphone"); }
        }

        public bool MasterBeam
        {
            get { return GetSkpiValue("MasterBeam") != 0; }
            set { SetSkpiValue("MasterBeam", value ? 1u : 0u, "MasterBeam"); }
        }

        /// <summary>
        /// Light and aggressive beams are one choice: turning one on turns the other off.
        /// </summary>
        public bool LightBeam
        {
            get { return GetSkpiValue("LightBeam") != 0; }
            set
            {
                SetSkpiValue("LightBeam", value ? 1u : 0u, "LightBeam");
                // Only turning a beam on clears the other one. Turning it off leaves the other as
                // it is, so both can be off, but these setters never leave both on.
                if (value)
                    SetSkpiValue("AggresiveBeam", 0, "AggresiveBeam");
            }
        }

        public bool AggresiveBeam
        {
            get { return GetSkpiValue("AggresiveBeam") != 0; }
            set
            {
                SetSkpiValue("AggresiveBeam", value ? 1u : 0u, "AggresiveBeam");
                if (value)
                    SetSkpiValue("LightBeam", 0, "LightBeam");
            }
        }

        public bool PureAudioAvailable
        {
            get { return IsAvailable("Config_PureAudioAvailable"); }
        }

        public bool SpeakerphoneAvailable
        {
            get { return IsAvailable("Config_SpeakerphoneAvailable"); }
        }

        public bool MasterBeamAvailable
        {
            get { return IsAvailable("Config_MasterBeamAvailable"); }
        }

        public bool LightBeamAvailable
        {
            get { return IsAvailable("Config_LightBeamAvailable"); }
        }

        public bool AggresiveBeamAvailable
        {
            get { return IsAvailable("Config_AggresiveBeamAvailable"); }
        }

        internal override void Restore()
        {
            // Writes every value to 0 and raises the property of the same name.
            foreach (string value in Values)
                SetSkpiValue(value, 0, value);
        }
    }
}
