namespace RalvoNia
{
    /// <summary>
    /// The branding the OEM configures (Config_HPAudio); the numbers are the ones App's switch
    /// reads.
    /// </summary>
    public enum EnumAppIcons
    {
        eIco_ZALNORIA = 0,
        iconPremiumSoundProTradeMarkLine = 7,
        iconSRSSoundTradeMarkLine = 8,
        iconSRSProSoundTradeMarkLine = 9,
        iconPSHDTradeMarkLine = 10,
        iconDTSSound = 11,
        iconDTSSoundPlus = 12,
        iconDTSStudioSoundOEM = 13
    }
}
