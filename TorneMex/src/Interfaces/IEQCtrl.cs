/*
 * Declares an IUnknown-based COM equalizer interface and an enum of preset patches. The runtime
 * lays out the vtable in declaration order, so every method, including those declared without
 * parameters, fixes the slot of each method after it. Callers address a band by device handle and
 * an unsigned band index.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;



    [Guid("D042DA6F-1817-455A-949B-F6FB9F561717")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEQCtrl {
        
        /// <summary>
        /// PreserveSig hands back the raw HRESULT, so the caller has to check it rather than expect
        /// an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetNumberOfBands(int hDevice, out uint NumOfBands);
        
        int GetBandCenterFrequency(int hDevice, uint idxBand, out float Freq);
        
        int SetBandCenterFrequency();
        
        int GetBandGain(int hDevice, uint idxBand, out float GainDb);
        
        int SetBandGain(int hDevice, uint idxBand, float GainDb);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int LoadPreset(int hDevice, string PresetName);
        
        int LoadPresetName();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SavePreset(int hDevice, string PresetName);
        
        int SavePresetName();
        
        int GetPresetNameList(int hDevice, out object PresetNames, out object PresetNamesLocalized);
        
        int GetFilterType();
        
        int SetFilterType();
        
        int GetChannelMask();
        
        int SetChannelMask();
        
        int GetBandGroupID();
        
        int SetBandGroupID();
        
        int GetBandBandwidth();
        
        int SetBandBandwidth();
        
        int GetCurrentPreset();
    }

    /// <summary>
    /// eBalanced through eWarm take the values 0 to 5, so eNumberIEQPatches equals 6, the number of
    /// members before it.
    /// </summary>
    internal enum IEQPatch {
        
        eBalanced,
        
        eOpen,
        
        eFocused,
        
        eBright,
        
        eRich,
        
        eWarm,
        
        eNumberIEQPatches,
    }
}
