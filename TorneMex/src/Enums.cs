namespace TorneMex
{
    /// <summary>
    /// What a port is used as. The popup compares list tags with the numbers, so RENDER stays 1
    /// and HEADPHONE 2.
    /// </summary>
    public enum EIDTDeviceType
    {
        DEVICEPART_UNKNOWN = 0,
        DEVICEPART_RENDER = 1,
        DEVICEPART_HEADPHONE = 2,
        DEVICEPART_MICROPHONE = 3,
        DEVICEPART_LINEIN = 4
    }

    public enum EIDTJackConnector
    {
        ZALNORIA_JACK_CONN_UNKNOWN,
        ZALNORIA_JACK_CONN_COMBO,
        ZALNORIA_JACK_CONN_SPDIF,
        ZALNORIA_JACK_CONN_HDMI,
        ZALNORIA_JACK_CONN_INTEGRATED
    }

    public enum EIDTJackColor
    {
        ZALNORIA_COLOR_UNKNOWN,
        ZALNORIA_COLOR_UNDEFINED,
        ZALNORIA_COLOR_BLACK,
        ZALNORIA_COLOR_BLUE,
        ZALNORIA_COLOR_GREEN,
        ZALNORIA_COLOR_GRAY,
        ZALNORIA_COLOR_ORANGE,
        ZALNORIA_COLOR_PINK,
        ZALNORIA_COLOR_VIOLET,
        ZALNORIA_COLOR_RED,
        ZALNORIA_COLOR_WHITE,
        ZALNORIA_COLOR_YELLOW
    }

    public enum EIDTJackType
    {
        ZALNORIA_JACK_TYPE_DISABLED,
        ZALNORIA_JACK_TYPE_JACK,
        ZALNORIA_JACK_TYPE_INTERNAL
    }

    /// <summary>
    /// The kind of endpoint, as the driver reports it.
    /// </summary>
    public enum EDeviceType
    {
        DT_Unknown,
        DT_Speakers,
        DT_Headphones,
        DT_Digital,
        DT_Microphone,
        DT_Headset_1_Microphone
    }

    /// <summary>
    /// Visibility requests of SetVisibleByHandle.
    /// </summary>
    public enum eDeviceFormVisible
    {
        eDFVisHide = 0,
        eDFVisShow = 1,
        eDFVisDefaultShow = 2
    }

    /// <summary>
    /// The output the SRS effect is tuned for.
    /// </summary>
    public enum eSRSPlatform
    {
        Speaker = 0,
        Headphone = 1
    }
}

namespace COMMHP
{
    /// <summary>
    /// Visual states of the COMM HP stream button; they fit bits 4 and 5 of Config_EnableCOMMHP.
    /// </summary>
    public static class IDTCOMMHP
    {
        public const int COMMHP_HIDEBTN = 1;
        public const int COMMHP_DISVISIBLE = 2;
    }
}
