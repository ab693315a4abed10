using System.Runtime.InteropServices;

namespace TorneMex.Dmo
{
    internal enum MediaParamType
    {
        Int,
        Float,
        Bool,
        Enum,
        Max
    }

    /// <summary>
    /// Field order and types set the native layout, so keep them in sync with the unmanaged
    /// structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MediaParamInfo
    {
        private MediaParamType mpType;
        private MediaParamCurveType mopCaps;
        private float mpdMinValue;
        private float mpdMaxValue;
        private float mpdNeutralValue;
        /// <summary>
        /// The text is embedded inline as a fixed buffer of 32 wide characters, so longer strings
        /// are cut off when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        private string szUnitText;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        private string szLabel;
    }
}
