namespace TorneMex
{
    /// <summary>
    /// Execution contexts for CoCreateInstance; CLSCTX_ALL is the in-process server, in-process
    /// handler, local server and remote server bits together.
    /// </summary>
    enum CLSCTX : uint
    {
        CLSCTX_ALL = 0x17
    }
}
