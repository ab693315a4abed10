/*
 * Zero-based enums for speaker type, sound mode and voice mode; each final Num entry equals its
 * count of real values: 3, 4 and 2.
 */
using TorneMex.Interfaces;

namespace TorneMex.Interfaces
{
	public enum SRSPremiumSoundSpeakerType
	{
		kSRSPS_Internal,
		kSRSPS_External,
		kSRSPS_Headphones,
		kSRSPS_NumSpeakerTypes
	}

	public enum SRSPremiumSoundMode
	{
		kSRSPS_Music,
		kSRSPS_Movie,
		kSRSPS_Game,
		kSRSPS_3D,
		kSRSPS_NumModes
	}

	public enum SRSPremiumVoiceProMode
	{
		kSRSPro_Multimedia,
		kSRSPro_Voice,
		kSRSPro_NumModes
	}

}
