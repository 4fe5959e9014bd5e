namespace UltraRDP
{
    /// <summary>
    /// Class represents color depth parameter.
    /// </summary>
    public enum ColorDepthEnum
    {
        [EnumDescription("Bit8")] Bit8 = 8,
        [EnumDescription("Bit15")] Bit15 = 15,
        [EnumDescription("Bit16")] Bit16 = 16,
        [EnumDescription("Bit24")] Bit24 = 24,
        [EnumDescription("Bit32")] Bit32 = 32,
    }
}
