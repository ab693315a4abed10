/*
 * Lays out the hardware preset records for native interop. A preset list carries a path id, an
 * SSID, a count and a fixed block of descriptors; each descriptor holds a type, an item number and
 * a fixed-length byte name. A separate struct describes one preset selection. The constants size
 * the fixed buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace TorneMex.Interfaces
{
    static class IDTHWPresetDef
    {
        public const int ZALNORIA_HWPRESET_COUNT_MAX = 10;
        public const int ZALNORIA_HWPRESET_NAME_LEN = 20; // Including NULL character
    }

    [StructLayout(LayoutKind.Sequential, Pack = 0), Serializable]
    public struct IDTHWPRESETDESC
    {
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Type;
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 HwPresetItem;
        /// <summary>
        /// A 20-byte buffer leaves room for names of up to 19 bytes plus the terminating zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = IDTHWPresetDef.ZALNORIA_HWPRESET_NAME_LEN)]
        public byte[] HwPresetname;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 0), Serializable]
    public struct IDTHWPRESETLIST
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte PathId;
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 SSID;
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 HWPresetCount;
        /// <summary>
        /// The array must hold exactly ZALNORIA_HWPRESET_COUNT_MAX entries to marshal, whatever
        /// HWPresetCount says.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = IDTHWPresetDef.ZALNORIA_HWPRESET_COUNT_MAX)]
        public IDTHWPRESETDESC[] HWPresetDescription;
    };

    /// <summary>
    /// Pack = 2 puts Type at offset 2 after the one-byte PathId and EQType at offset 6, for a total
    /// size of 10 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct IDTHWPRESET {
        [MarshalAs(UnmanagedType.U1)]
        public byte PathId;
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Type;
        [MarshalAs(UnmanagedType.U1)]
        public byte JackType;
        [MarshalAs(UnmanagedType.U1)]
        public byte BeatsStatus;
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 EQType;
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Reserved;
    };
}
