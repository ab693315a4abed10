namespace TorneMex.Interfaces {
    using System.Runtime.InteropServices;

    /// <summary>
    /// The bass manager object that ZALNORIASpeakerCOMApi creates by CLSID; no member of it is
    /// called, so it declares none.
    /// </summary>
    [Guid("9997261B-F206-404D-92C3-72891B2060C1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBassMgrHDA2 {
    }
}
