/*
 * Declares the native contracts for per-device audio effect control: ISpeex switches reference,
 * noise-suppression and echo-cancellation settings, and ISpkrNode2 reads and sets bypass, noise,
 * delay and trim controls by device handle, mode flags and channel. The structs and enums fix the
 * byte layouts and integer codes these calls and nearby native APIs exchange. Both interfaces are
 * IUnknown-based, so each declaration maps by position to a vtable slot and member order is part
 * of the binary contract. ISpeex receives a device handle only through Init.
 */
using System;
using System.Runtime.InteropServices;

namespace TorneMex.Interfaces
{
	/// <summary>
	/// The four parameterless members fill the IDispatch slots after IUnknown's three, so
	/// get_RefEnable is slot 7; reordering or removing any declaration shifts every later call onto
	/// a different native function.
	/// </summary>
	[Guid("AF100F8E-1290-4991-86D0-F5C9E6C25BEB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ISpeex
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		//
		// ISpeex
		//
		[ PreserveSig]
		int get_RefEnable(out uint nRefEnable);
		/// <summary>
		/// PreserveSig getters return the HRESULT as their int for the caller to check (zero or
		/// above is success), while members without it, such as this setter, turn a failing HRESULT
		/// into an exception.
		/// </summary>
		int put_RefEnable(uint nRefEnable);
		int get_RefDelay();
		int put_RefDelay();
		[ PreserveSig]
		int get_NSEnable(out uint nNsEnable);
		int put_NSEnable(uint nNsEnable);
		[ PreserveSig]
		int get_AECEnable(out uint nAECEnable);
		int put_AECEnable(uint nAECEnable);
		int get_AECDebug();
		int put_AECDebug();
		int get_AECSampleRate();
		int put_AECSampleRate();
		[ PreserveSig]
		int Init(int hDevice);
	}

	/// <summary>
	/// No IDispatch stubs here, so GetBypass is slot 3. Every member takes the device handle and a
	/// modeFlags value built from ModeFlags cast to uint; only SetNoiseControls returns its
	/// HRESULT, the rest throw on failure.
	/// </summary>
	[Guid("CAD87CAE-AC16-4613-A5B6-6847E32217EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ISpkrNode2
	{
		int GetBypass(int hDevice, uint modeFlags, out int pbVal);
		int SetBypass(int hDevice, uint modeFlags, int bVal);
		int Init(int hDevice, uint modeFlags, short idEffect);
		[ PreserveSig]
		int SetNoiseControls(int hDevice, uint modeFlags, uint lFlags, int Enable);
		int SetDelayControls(int hDevice, uint modeFlags, int nTimeMS, int channel, int Enable);
		int SetTrimControls(int hDevice, uint modeFlags, int nGainDB, int channel, int Enable);
		int GetNoiseControls(int hDevice, uint modeFlags, int channel, out int NoiseOn, out int Enable);
		int GetDelayControls(int hDevice, uint modeFlags, int channel, out int nTimeMS, out int Enable);
		int GetTrimControls(int hDevice, uint modeFlags, int channel, out int nGainDB, out int Enable);
		int InitByRole(int hDevice, uint modeFlags, SkpiRole role);
	}

	/// <summary>
	/// Bit values to OR into modeFlags; Mode_IndirectAccess is zero, meaning no other bit is set.
	/// Example: Mode_DirectAccess | Mode_SkipPidSearch gives 0x05.
	/// </summary>
	enum ModeFlags
	{
		Mode_IndirectAccess = 0x00,
		Mode_DirectAccess = 0x01,
		Mode_SaveAsPropVariant = 0x02,
		Mode_SkipPidSearch = 0x04,
		Mode_FindBassMgmtPid = 0x08,
		Mode_FindBassBoostPid = 0x10
	}

	/// <summary>
	/// With Pack=2 the fields sit at offsets 0, 4, 6 and 8, giving 12 bytes, which Marshal.SizeOf
	/// returns for cbSize.
	/// </summary>
	[ StructLayout( LayoutKind.Sequential, Pack=2)]
	struct SKPICTRLS
	{
		public int cbSize; //size of the structure must be sizeof(SKPICTRLS) 
		public short idEffect; //ID of the effect
		public short idEffectMgr; //ID of the effect Manager
		public int dwFlags; //Additional flag
	}

	enum SRStechT
	{
		e_SRS_Global = 0,
		e_SRS_WOWHD,
		e_SRS_TSHD,
		e_SRS_CSHP,
		e_SRS_CSII,
		e_SRS_VOICE,
		e_SRS_HP360,
		e_SRS_CSHP360,
		e_SRS_GEQ,
		e_SRS_Undefined
	}

	/// <summary>
	/// Mirrors a C union: the technology code fills bytes 0–3 and the value shares bytes 4–7 as
	/// uint or float, so writing one overwrites the other. Storing 1.0f and reading m_ivalues
	/// yields 0x3F800000.
	/// </summary>
	[ StructLayout( LayoutKind.Explicit)]
	public struct PCEE4PatchValueUnion
	{
		[ FieldOffset( 0)]
		internal PCEE4APITechnology m_technology;
		[ FieldOffset( 4)]
		internal uint m_ivalues;
		[ FieldOffset( 4)]
		internal float m_fvalues;
	}
	
	/// <summary>
	/// Default sequential alignment puts cbSize at 16, pads two bytes, then dwChannelMask at 20 and
	/// SubFormat at 24, 40 bytes in all; tUNION is a nested type, not a field, so it adds no bytes.
	/// </summary>
	[ StructLayout( LayoutKind.Sequential)]
	public struct WAVEFORMATEXTENSIBLE
	{
		public ushort wFormatTag;
		public ushort nChannels;
		public uint nSamplesPerSec;
		public uint nAvgBytesPerSec;
		public ushort nBlockAlign;
		public ushort wBitsPerSample;
		public ushort cbSize;
		public uint dwChannelMask;
		private System.Guid SubFormat;

		/// <summary>
		/// All three names overlay the same two bytes, so reading any returns the last value
		/// written through any of them.
		/// </summary>
		[ StructLayout( LayoutKind.Explicit)]
		public struct tUNION
		{
			[ FieldOffset( 0)]
			public ushort wValidBitsPerSample;
			[ FieldOffset( 0)]
			public ushort wSamplesPerBlock;
			[ FieldOffset( 0)]
			public ushort wReserved;
		}

	}

	public enum PCEE4APITechnology
	{
		eVolumeLeveler,
		eGraphicEQ,
		eIntelligentEQ,
		eDialogEnhancer,
		eVirtualizerHP,
		eVirtualizerSpkr,
		eNumberPCEE4APITechnologies
	}

	/// <summary>
	/// Each value is one bit, so channels OR into a mask (FRONT_LEFT | FRONT_RIGHT = 0x3); 0x1
	/// through 0x20000 match the Windows SPEAKER_* bits used in dwChannelMask, and MASTER lies
	/// above them.
	/// </summary>
	enum STMIX_CHANNEL
	{
		STMIX_CHANNEL_FRONT_LEFT = 0x1,
		STMIX_CHANNEL_FRONT_RIGHT = 0x2,
		STMIX_CHANNEL_FRONT_CENTER = 0x4,
		STMIX_CHANNEL_LOW_FREQUENCY = 0x8,
		STMIX_CHANNEL_BACK_LEFT = 0x10,
		STMIX_CHANNEL_BACK_RIGHT = 0x20,
		STMIX_CHANNEL_FRONT_LEFT_OF_CENTER = 0x40,
		STMIX_CHANNEL_FRONT_RIGHT_OF_CENTER = 0x80,
		STMIX_CHANNEL_BACK_CENTER = 0x100,
		STMIX_CHANNEL_SIDE_LEFT = 0x200,
		STMIX_CHANNEL_SIDE_RIGHT = 0x400,
		STMIX_CHANNEL_TOP_CENTER = 0x800,
		STMIX_CHANNEL_TOP_FRONT_LEFT = 0x1000,
		STMIX_CHANNEL_TOP_FRONT_CENTER = 0x2000,
		STMIX_CHANNEL_TOP_FRONT_RIGHT = 0x4000,
		STMIX_CHANNEL_TOP_BACK_LEFT = 0x8000,
		STMIX_CHANNEL_TOP_BACK_CENTER = 0x10000,
		STMIX_CHANNEL_TOP_BACK_RIGHT = 0x20000,
		STMIX_CHANNEL_MASTER = 0x40000
	}

	/// <summary>
	/// Codes group by hundreds with gaps such as 192 and 202, so they cannot be walked by
	/// incrementing; Invalid is -1 and None is 0, and InitByRole takes these values.
	/// </summary>
	enum SkpiRole
	{
		SkpiRoleInvalid                             = -1,
    SkpiRoleNone                                =  0,
    SkpiRoleVolumeSpeaker                       =  100,
    SkpiRoleVolumeHeadphone                     =  101,
    SkpiRoleVolumeDigitalOut                    =  102,
    SkpiRoleVolumeInput0                        =  103,
    SkpiRoleVolumeInputMonitor0                 =  104,
    SkpiRoleVolumeInput1                        =  105,
    SkpiRoleVolumeInputMonitor1                 =  106,
    SkpiRoleVolumeStereoMix                     =  107,
    SkpiRoleMasterVolumeReplicator              =  150,
    SkpiRoleMasterVolumeReplicatorNegative      =  151,
    SkpiRoleMasterVolumeScaledSpkrCompressor    =  152,
    SkpiRoleMasterVolumeScaledSpkrLimiter       =  153,
    SkpiRoleMasterVolumeScaledHPCompressor      =  154,
    SkpiRoleMasterVolumeScaledHPLimiter         =  155,
    SkpiRoleInputMonitorMixer                   =  190,
    SkpiRoleStereoMixMixer                      =  191,
    SkpiRoleStereoMixTap                        =  193,
    SkpiRoleSysEqSpeaker                        =  200,
    SkpiRoleSysEqHeadphone                      =  201,
    SkpiRoleSysEqInput0                         =  203,
    SkpiRoleSysEqInput1                         =  205,
    SkpiRoleUserEq                              =  300,
    SkpiRoleToneEq                              =  301,
    SkpiRoleDolbyExpander                       =  400,
    SkpiRoleDolbyExpanderHeadphone              =  401,
    SkpiRoleDolbyExpanderDigitalOut             =  402,
    SkpiRoleDolbyVirtualizer                    =  500,
    SkpiRoleDolbyVirtualizerHeadphone           =  501,
    SkpiRoleDolbyVirtualizerDigitalOut          =  502,
    SkpiRoleDolbyLive                           =  600,
    SkpiRoleBassMgrSpeaker                      =  700,
    SkpiRoleDolbyBassMgr                        =  701,
    SkpiRoleDolbyMono2Stereo                    =  702,
    SkpiRoleSpkrMgrSpeaker                      =  800,
    SkpiRoleSpkrMgrHeadphone                    =  801,
    SkpiRoleSpkrMgrDigitalOut                   =  802,
    SkpiRoleMasterFormatterApo                  =  900,
    SkpiRoleSlaveFormatApoPreSkpi               =  901,
    SkpiRoleFormatterSkpiPeer                   =  902,
    SkpiRoleMutexGroupMasterApo                 =  950,
    SkpiRoleMutexGroupPeerApo                   =  951,
    SkpiRoleDontNegotiateFormatWithMeIfAPOPresent = 960,
    SkpiRoleBypassMeIfIFailLockForProcess       =  999
}

}
