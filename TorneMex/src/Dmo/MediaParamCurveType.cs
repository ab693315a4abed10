namespace TorneMex.Dmo
{
    /// <summary>
    /// Curve shapes of a media parameter; the values are bits, as the native capability field
    /// holds them.
    /// </summary>
    internal enum MediaParamCurveType
    {
        Jump = 0x1,
        Linear = 0x2,
        Square = 0x4,
        InverseSquare = 0x8,
        Sine = 0x10
    }
}
