/*
 * Names two kinds of APO, plugin and preset, numbered zero and one.
 */
namespace TorneMex.Interfaces
{
    internal enum ZALNORIA_eApoType
    {
        ZALNORIA_ePlugin,
        ZALNORIA_ePreset,
    };
}
