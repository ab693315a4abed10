namespace TorneMex.Interfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Graphic EQ payload of IDolbyPCEE4APICallback.OnGraphicEQChange; passed on whole, no field
    /// of it is read here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct GraphicEQData
    {
    }
}
