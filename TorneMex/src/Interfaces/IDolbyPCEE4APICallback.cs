/*
 * Declares the COM callback interface that native code calls on a managed implementer when
 * profile, on/off, custom table, technology, patch value or graphic EQ state changes. Each method
 * is PreserveSig, so the implementer returns the HRESULT itself.
 */
namespace TorneMex.Interfaces {
    using System.Runtime.InteropServices;

    [Guid("3009EB93-656A-40de-A6D3-201BE88FC4F3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDolbyPCEE4APICallback
    {
        [PreserveSig]
        int OnActiveProfileChange(int profileID);

        [PreserveSig]
        int OnEnableStateChange(bool onElseOff);

        [PreserveSig]
        int OnCustomProfileTableChange();

        [PreserveSig]
        int OnTechnologyOnElseOffChange(PCEE4APITechnology technology, bool onElseOff);

        [PreserveSig]
        int OnSimplePatchValueChange(PCEE4PatchValueUnion pPatchValue);

        [PreserveSig]
        int OnGraphicEQChange(GraphicEQData pGraphicData);
    }
}
