/*
 * Lists preset screen resolutions with display labels. The values run from 0 to 5, so they are
 * positions, not pixel counts.
 */
namespace UltraRDP
{
    /// <summary>
    /// Class represents screen resolution parameter.
    /// </summary>
    public enum DesktopSizeEnum
    {
        [EnumDescription("640x480")] S640x480 = 0,
        [EnumDescription("800x600")] S800x600 = 1,
        [EnumDescription("1024x768")] S1024x768 = 2,
        [EnumDescription("1152x864")] S1152x864 = 3,
        [EnumDescription("1280x1024")] S1280x1024 = 4,
        /// <summary>
        /// Custom carries no width or height in either its label or its value.
        /// </summary>
        [EnumDescription("Custom")] Custom = 5,
    }
}
