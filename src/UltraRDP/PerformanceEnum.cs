namespace UltraRDP
{
    /// <summary>
    /// Class represents system linespeed parameter.
    /// </summary>
    public enum PerformanceEnum
    {
        /// <summary>
        /// Nothing disabled.
        /// </summary>
        TS_PERF_DISABLE_NOTHING = 0x00000000,
        /// <summary>
        /// Disables the desktop wallpaper.
        /// </summary>
        TS_PERF_DISABLE_WALLPAPER = 0x00000001,
        /// <summary>
        /// Disables full window drag, where the contents of the window is displayed as the window is being dragged. When disabled, only the window outline is displayed during window drag.
        /// </summary>
        TS_PERF_DISABLE_FULLWINDOWDRAG = 0x00000002,
        /// <summary>
        /// Disables menu animations.
        /// </summary>
        TS_PERF_DISABLE_MENUANIMATIONS = 0x00000004,
        /// <summary>
        /// Disables visual styles and uses classic Windows display elements. This flag is ignored if the Wmimgmt.msi named the package, which includes the "QFE for Windows XP (KB898359)".
        /// </summary>
        TS_PERF_DISABLE_THEMING = 0x00000008,
        /// <summary>
        /// Disables cursor shadow.
        /// </summary>
        TS_PERF_DISABLE_CURSOR_SHADOW = 0x00000020,
        /// <summary>
        /// Disables cursor blinking.
        /// </summary>
        TS_PERF_DISABLE_CURSORSETTINGS = 0x00000040,
        /// <summary>
        /// Enables font smoothing. This flag is ignored if the Wmimgmt.msi named the package, which includes the "QFE for Windows XP (KB898359)".
        /// </summary>
        TS_PERF_ENABLE_FONT_SMOOTHING = 0x00000080,
        /// <summary>
        /// Enables desktop composition. This flag is ignored if the Wmimgmt.msi named the package, which includes the "QFE for Windows XP (KB898359)".
        /// </summary>
        TS_PERF_ENABLE_DESKTOP_COMPOSITION = 0x00000100
    }
}
