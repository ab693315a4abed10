/*
 * Declares the IUnknown-based COM interfaces of a premium sound control tree. ISRSPremiumCtrl is
 * the entry point: it sets speaker type and registry path, lists installed devices, maps a device
 * name to an endpoint id, and hands out ISRSPremiumSound and ISRSPremiumVoice. ISRSPremiumSound
 * switches mode and enable state, loads tuned or user settings and hands out per-mode
 * sub-interfaces whose get_/put_ pairs read and write levels. All get_ members and
 * LoadTunedSetting return their HRESULT as an int; the others turn a failing HRESULT into an
 * exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorneMex.Interfaces
{
	/// <summary>
	/// ComImport makes a cast of a COM object to this interface go through QueryInterface with this
	/// Guid; the four stubs fill the IDispatch slots, so get_SpeakerType is slot 7.
	/// </summary>
	[ComImport]
	[Guid( "042A94F4-B947-40E4-959B-10DA9EA094A3")]
	[InterfaceType( ComInterfaceType.InterfaceIsIUnknown)]
	interface ISRSPremiumCtrl
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		[PreserveSig]
		int get_SpeakerType(out uint nSpeakerType);
		int put_SpeakerType([In] uint nSpeakerType);
		[PreserveSig]
		int get_RegistryPath(out string strRegistryPath);
		int put_RegistryPath([In] [MarshalAs( UnmanagedType.BStr)] string strRegistryPath);
		[PreserveSig]
		int get_PremiumSound(out ISRSPremiumSound iPremiumSound);
		/// <summary>
		/// The device list arrives as an object marshalled from a VARIANT, so its runtime type is
		/// whatever the COM server puts in it.
		/// </summary>
		[PreserveSig]
		int get_InstalledDevices(out object obDevices);
		[PreserveSig]
		int get_SRSVoice(out ISRSPremiumVoice iSRSVoice);
		[PreserveSig]
		int get_EndpointId([In] [MarshalAs( UnmanagedType.BStr)] string strDevName, out string strEndpointID);
	}

	[ComImport]
	[Guid( "f20b13a7-8f01-4f80-a4c8-5598dc31c6fc")]
	[InterfaceType( ComInterfaceType.InterfaceIsIUnknown)]
	interface ISRSPremiumSound
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		[PreserveSig]
		int get_Mode(out uint nMode);
		int put_Mode([In] uint nMode);
		/// <summary>
		/// bool in a COM interface marshals as VARIANT_BOOL by default: two bytes, -1 for true and
		/// 0 for false.
		/// </summary>
		[PreserveSig]
		int get_Enable(out bool bEnable);
		int put_Enable([In] bool bEnable);
		[PreserveSig]
		int LoadTunedSetting([In] [MarshalAs( UnmanagedType.BStr)] string nMode);
		int LoadUserSetting();
		int StoreUserSetting();
		/// <summary>
		/// MethodImpl(PreserveSig) sets the same metadata flag as [PreserveSig], so these getters
		/// also return the raw HRESULT.
		/// </summary>
		[ MethodImpl( MethodImplOptions.PreserveSig)]
		int get_SRSMusic(out ISRSPremiumMusic srsMusic);
		[ MethodImpl( MethodImplOptions.PreserveSig)]
		int get_SRSMovie(out ISRSPremiumMovie srsMovie);
		[ MethodImpl( MethodImplOptions.PreserveSig)]
		int get_SRSGame(out ISRSPremiumGame srsGame);
		/// <summary>
		/// Takes the endpoint description as one XML string passed as a BSTR; without PreserveSig a
		/// failure is raised as an exception.
		/// </summary>
		int InitializeEndpoint([In] [MarshalAs( UnmanagedType.BStr)] string strXML);
		[ MethodImpl( MethodImplOptions.PreserveSig)]
		int get_SRS3D(out ISRSPremium3D srs3D);
	}

	/// <summary>
	/// Reached through get_SRSMusic; unlike the movie and game interfaces it has center, space and
	/// FOCUS levels and no dialog clarity level.
	/// </summary>
	[ComImport]
	[Guid( "81485fee-a426-4f6c-ac7a-e70dba85914e")]
	[InterfaceType( ComInterfaceType.InterfaceIsIUnknown)]
	interface ISRSPremiumMusic
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		[PreserveSig]
		int get_CenterLevel(out uint nCenterLevel);
		int put_CenterLevel([In] uint nCenterLevel);
		[PreserveSig]
		int get_SpaceLevel(out uint nSpaceLevel);
		int put_SpaceLevel([In] uint nSpaceLevel);
		[PreserveSig]
		int get_TruBassLevel(out uint nTruBassLevel);
		int put_TruBassLevel([In] uint nTruBassLevel);
		[PreserveSig]
		int get_FOCUSLevel(out uint nFocusLevel);
		int put_FOCUSLevel([In] uint nFocusLevel);
		[PreserveSig]
		int get_TruBassSpeakerSize(out uint nBassSize);
		int put_TruBassSpeakerSize([In] uint nBassSize);
		[PreserveSig]
		int get_DefinitionLevel(out uint nDefLevel);
		int put_DefinitionLevel([In] uint nDefLevel);
		[PreserveSig]
		int get_TruVolumeEnable(out bool bEnable);
		int put_TruVolumeEnable([In] bool bEnable);
	}

	/// <summary>
	/// ISRSPremiumMovie and ISRSPremiumGame declare the same members in the same order under
	/// different Guids, so their vtables match slot for slot but each must come from its own
	/// getter.
	/// </summary>
	[ComImport]
	[Guid( "d7e1fbb7-8fee-49dd-baf5-b68c1ea82830")]
	[InterfaceType( ComInterfaceType.InterfaceIsIUnknown)]
	interface ISRSPremiumMovie
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		[PreserveSig]
		int get_TruBassLevel(out uint nTruBassLevel);
		int put_TruBassLevel([In] uint nTruBassLevel);
		[PreserveSig]
		int get_DialogClarityLevel(out uint nClarityLevel);
		int put_DialogClarityLevel([In] uint nClarityLevel);
		[PreserveSig]
		int get_DefinitionLevel(out uint nDefLevel);
		int put_DefinitionLevel([In] uint nDefLevel);
		[PreserveSig]
		int get_TruBassSpeakerSize(out uint nBassSize);
		int put_TruBassSpeakerSize([In] uint nBassSize);
		[PreserveSig]
		int get_TruVolumeEnable(out bool bEnable);
		int put_TruVolumeEnable([In] bool bEnable);
	}

	[ComImport]
	[Guid( "a1fda52d-503d-433c-912d-eb13d75e7da0")]
	[InterfaceType( ComInterfaceType.InterfaceIsIUnknown)]
	interface ISRSPremiumGame
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		[PreserveSig]
		int get_TruBassLevel(out uint nTruBassLevel);
		int put_TruBassLevel([In] uint nTruBassLevel);
		[PreserveSig]
		int get_DialogClarityLevel(out uint nClarityLevel);
		int put_DialogClarityLevel([In] uint nClarityLevel);
		[PreserveSig]
		int get_DefinitionLevel(out uint nDefLevel);
		int put_DefinitionLevel([In] uint nDefLevel);
		[PreserveSig]
		int get_TruBassSpeakerSize(out uint nBassSize);
		int put_TruBassSpeakerSize([In] uint nBassSize);
		[PreserveSig]
		int get_TruVolumeEnable(out bool bEnable);
		int put_TruVolumeEnable([In] bool bEnable);
	}

	/// <summary>
	/// Obtained from ISRSPremiumCtrl.get_SRSVoice rather than from ISRSPremiumSound; pairs an
	/// ambient-noise monitoring switch with its sensitivity level.
	/// </summary>
	[ComImport]
	[Guid( "8b4acf8e-ba09-4b1f-98b6-3460f9e1dba8")]
	[InterfaceType( ComInterfaceType.InterfaceIsIUnknown)]
	interface ISRSPremiumVoice
	{
		int GetTypeInfoCount();
		int GetTypeInfo();
		int GetIDsOfNames();
		int Invoke();
		[PreserveSig]
		int get_AmbientNoiseMonitoring(out bool bEnable);
		int put_AmbientNoiseMonitoring([In] bool bEnable);
		[PreserveSig]
		int get_Clarity(out uint nClarity);
		int put_Clarity([In] uint nClarity);
		[PreserveSig]
		int get_AmbientNoiseSensitivity(out uint nSensitivity);
		int put_AmbientNoiseSensitivity([In] uint nSensitivity);
		[PreserveSig]
		int get_TruBassLevel(out uint nTruBassLevel);
		int put_TruBassLevel([In] uint nTruBassLevel);
		[PreserveSig]
		int get_TruBassSpeakerSize(out uint nBassSize);
		int put_TruBassSpeakerSize([In] uint nBassSize);
		[PreserveSig]
		int get_DefinitionLevel(out uint nDefLevel);
		int put_DefinitionLevel([In] uint nDefLevel);
	}
}
