using System.Linq;
using System.Runtime.InteropServices;

namespace TorneMex.Interfaces
{
    /// <summary>
    /// The two groups overlap in value. eSYSTEM and eSTATE are both 0, eUSER is 1 and eCONFIG is 8.
    /// Combine one scope with one kind using bitwise OR.
    /// </summary>
    public enum ZALNORIA_EStorage_Params
    {
        ZALNORIA_eSYSTEM,  //  system specific  
        ZALNORIA_eUSER,    //  per user
        ZALNORIA_eSTATE = 0x0000,
        ZALNORIA_eCONFIG = 0X0008,
    };

    /// <summary>
    /// The values run 0 to 4 without gaps, so a member can serve as an index.
    /// </summary>
    enum ZALNORIA_eSkpiStorageSettings
    {
        ZALNORIA_eAPO_GFX = 0,
        ZALNORIA_eAPO_LFX = 1,
        ZALNORIA_eAPO_Capture = 2,
        ZALNORIA_eAPO_Render = 3,
        ZALNORIA_eAPO_Unused = 4,
    };

    public enum ZALNORIA_EStorage_Settings
    {
        /// <summary>
        /// The values follow from the OR of the parameters. SYSTEM_STATE is 0, SYSTEM_CONFIG is 8,
        /// USER_STATE is 1 and USER_CONFIG is 9.
        /// </summary>
        ZALNORIA_eSYSTEM_STATE = ZALNORIA_EStorage_Params.ZALNORIA_eSYSTEM | ZALNORIA_EStorage_Params.ZALNORIA_eSTATE,
        ZALNORIA_eSYSTEM_CONFIG = ZALNORIA_EStorage_Params.ZALNORIA_eSYSTEM | ZALNORIA_EStorage_Params.ZALNORIA_eCONFIG,
        ZALNORIA_eUSER_STATE = ZALNORIA_EStorage_Params.ZALNORIA_eUSER | ZALNORIA_EStorage_Params.ZALNORIA_eSTATE,
        ZALNORIA_eUSER_CONFIG = ZALNORIA_EStorage_Params.ZALNORIA_eUSER | ZALNORIA_EStorage_Params.ZALNORIA_eCONFIG,
    };

    internal enum ZALNORIA_EEndpointProperty
    {
        /// <summary>
        /// Zero is a placeholder, so a default-initialized value never selects a real property
        /// source.
        /// </summary>
        ZALNORIA_eUnused,  //do not use
        ZALNORIA_eEP,   //Device Topology
        ZALNORIA_eFX,   //FX Property Store
        ZALNORIA_eEPviaPropStore, //ZALNORIA (default) implementation
        ZALNORIA_eIPolicyConfigPropStore  // Device Topology - IPolicyConfig default impl
    };

    /// <summary>
    /// These values are shared with other code, so adding or reordering members changes what the
    /// stored numbers mean.
    /// </summary>
    public enum ZALNORIA_EApp//Note: These values are also used in Settings.cs
    {
        ZALNORIA_eApp_Base = 0,
        ZALNORIA_eApp_Asio,   // zalnoria.asio.cpl
        ZALNORIA_eApp_DolbyTestApp,
        ZALNORIA_eApp_Events,   // ZALNORIA SS2 Events
        ZALNORIA_eApp_Shared,   // "HKEY_LOCAL_MACHINE\SOFTWARE\ZALNORIA\SS2"
        ZALNORIA_eApp_Stacsv,   // StacSv.exe
        ZALNORIA_eApp_Stcplx,   // startray.exe
        ZALNORIA_eApp_SysTray,  // STCPLException.exe
        ZALNORIA_eApp_UI,       // ZALNORIA UI Specific
        ZALNORIA_eApp_PostInstall,       // ZALNORIA UI Specific
        /// <summary>
        /// Base through PostInstall take 0 to 9, so the count is 10. A new member before this one
        /// must raise it by one.
        /// </summary>
        ZALNORIA_eAPP_COUNT=10  // must always be last    
    };

    /// <summary>
    /// The values are not sequential and not in declaration order: Side is 6 and Rear is 4. Use the
    /// numbers themselves, not the member ordinal.
    /// </summary>
    internal enum BASS_MGR_SPEAKER_PAIR
    {
        BASS_MGR_SPEAKER_PAIR_FRONT  	= 0,	// Left & Right
        BASS_MGR_SPEAKER_PAIR_CENTER  	= 2,	// Center & LFE
        BASS_MGR_SPEAKER_PAIR_SIDE    	= 6,	// Side Left & Right
        BASS_MGR_SPEAKER_PAIR_REAR  	= 4	// Rear Left & Right
   
    };

    internal enum BASS_MGR_SPEAKER_PAIR_SIZE
    {
        BASS_MGR_SPEAKER_PAIR_SIZE_SMALL     = 0,	// Small speakers as indicated by HDA Plug & Play
        BASS_MGR_SPEAKER_PAIR_SIZE_LARGE     = 1,	// Large speakers as indicated by HDA Plug & Play
        /// <summary>
        /// This value sits far from 0 and 1, so it cannot be mistaken for a size step.
        /// </summary>
        BASS_MGR_SPEAKER_PAIR_SIZE_DISABLED  = 100,    // Responses are set to 0
    };
    
    /// <summary>
    /// Numbering starts at 1, so 0 matches no named mode.
    /// </summary>
    internal enum ZALNORIAInputMonitorApp
    {
        IM_APP_IM = 1,  // Input Monitor
        IM_APP_KARAOKE = 2, // Karaoke
    };

    /// <summary>
    /// An enumeration type that denotes an audio endpoint's role within the system.  
    /// </summary>
    /// <remarks>
    /// <![CDATA[
    /// The system defines a set of possible roles for audio endpoint devices (such as HD-Audio pin connectors)
    /// and/or streams (such as a MIDI stream created with midiOutOpen).  The operating system can distinguish, for 
    /// example, a set of speakers that is intended to play audio notification sounds (for example, chimes) from 
    /// another set of speakers that is intended to play streaming media.
    /// 
    /// For example, a system that has two sets of speakers would designate one set for the ROLE_RINGTONE role and 
    /// the second set for the ROLE_MOVIE role.  Thereafter, a rendering session that needed to play only 
    /// notification sounds (for example, a game that played an occasional ca-ching when the cash register opened) 
    /// could create the session for the ROLE_RINGTONE role by calling  ZALNORIAAudioClient::Initialize with the 
    /// StreamFlags parameter set to 0.   The operating system would route the rendering stream to the speakers that
    /// had been designated for the ROLE_RINGTONE role.   Similarly, an audio player that handled streaming media 
    /// such as a CD would call ZALNORIAAudioClient::Initialize with the StreamFlags parameter to 0.   In this way,
    /// the operating system would route the audio player's CD stream to the speakers that had been designated for 
    /// the ROLE_MOVIE role.   Legacy waveOut and waveIn applications continue to work, but playback and capture 
    /// occur exclusively for the system-default endpoints.
    /// 
    /// The system provides a tool that users can use to designate one or more audio endpoints as ROLE_RINGTONE 
    /// or ROLE_MOVIE speakers, to designate a separate audio device for recording of voice commands, and to enable
    /// or disable audio endpoint devices.  The user can also plug audio jacks into the correct connectors (assuming 
    /// the computer has separate jacks for the microphone and speaker roles).  If no endpoint devices have been 
    /// designated for a particular role, the system will route the stream to a default endpoint device that fills 
    /// the role.   If no endpoint devices (other than FM tuners) fill the role, no sound will be routed to the audio 
    /// stream, not even as a default.
    /// 
    /// Although this tool is dedicated to the management of traditional hardware-based sound cards, it can be 
    /// extended in the future to support USB endpoint devices, particularly those such as speamphones that could
    /// potentially fill multiple roles.
    /// 
    /// Legacy applications that use the waveOut or wave_In APIs must get a handle of a wave mapper device.  The 
    /// only way to get a handle of a wave mapper device is by passing WAVE_MAPPER in the uDeviceID parameter of 
    /// waveOutOpen or waveInOpen.  The intent of this method is to allow the user to allocate particular audio 
    /// devices for non-standard streaming and notification sounds.
    /// 
    /// The user actually chooses, via the Control Panel (on desktop platforms), with device will get the traffic 
    /// from the legacy waveout/wavein/midiout calls. This mapping is set up at install, and can be changed by the user.
    /// 
    /// When using the TorneMex, applications call IDeviceTopology::GetAudioEndpoint or IMMDeviceEnumerator::GetAudioEndpoint
    ///  to retrieve a ZALNORIAAudioEndpoint interface pointer to an audio device.   An application sets the DataFlow parameter of GetAudioEndpoint
    ///  to eRender to retrieve the interface pointer of a rendering endpoint and sets the parameter to eCapture to specify a
    ///  capture endpoint.  Then ZALNORIAAudioEndpoint::GetDevice returns a interface pointer to the ZALNORIADevice interface
    ///  of the device, which contains the device ID string.  Finally, the application calls ZALNORIADevice::Activate to retrieve
    ///  an ZALNORIAAudioClient interface pointer to the audio device.  The application uses the ZALNORIAAudioClient interface
    ///  to open a link to a rendering or capture endpoint and get streaming services to and from that endpoint.
    /// 
    /// ]]>
    /// </remarks>
    internal enum EIDTRole
    {
        eConsole,
        eMultimedia,
        eCommunications,
        /// <summary>
        /// This member is a count sentinel equal to 3, not a role. It must stay last.
        /// </summary>
        eRole_enum_count
    }
}
