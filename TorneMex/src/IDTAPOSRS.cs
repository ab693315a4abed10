using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// The SRS effect of a render endpoint, through the SRS premium sound object: the output it
    /// is tuned for. The popup picks the output in SpkModeForPopupWin and applies it with
    /// SyncSRS.
    /// </summary>
    public class IDTAPOSRS : IDTAPO
    {
        private ISRSPremiumCtrl _SRSCtrl;

        internal IDTAPOSRS(ZALNORIADevice device, string name) : base(device, name)
        {
            _SRSCtrl = new _SRSPremiumCtrl() as ISRSPremiumCtrl;
            _SRSCtrl.put_RegistryPath(device.DeviceID);
            SpkModeForPopupWin = (int)SRSPlatform;
        }

        public eSRSPlatform SRSPlatform
        {
            get
            {
                uint speakerType;
                if (_SRSCtrl.get_SpeakerType(out speakerType) != 0)
                    return eSRSPlatform.Speaker;
                return speakerType == (uint)SRSPremiumSoundSpeakerType.kSRSPS_Headphones ? eSRSPlatform.Headphone : eSRSPlatform.Speaker;
            }
            set
            {
                _SRSCtrl.put_SpeakerType(value == eSRSPlatform.Headphone ? (uint)SRSPremiumSoundSpeakerType.kSRSPS_Headphones : (uint)SRSPremiumSoundSpeakerType.kSRSPS_Internal);
                RaisePropertyChanged("SRSPlatform");
            }
        }

        /// <summary>
        /// The output (an eSRSPlatform value) chosen in the device-plugged popup, not yet applied.
        /// </summary>
        public int SpkModeForPopupWin { get; set; }

        /// <summary>
        /// Applies the output chosen in the popup.
        /// </summary>
        public void SyncSRS()
        {
            SRSPlatform = (eSRSPlatform)SpkModeForPopupWin;
        }

        internal override void Restore()
        {
            SRSPlatform = eSRSPlatform.Speaker;
        }
    }
}
