namespace UltraRDP
{
    /// <summary>
    /// Class represents keyboard redirection parameter.
    /// </summary>
    public enum RedirectKeyboard
    {
        [EnumDescription("RedirectKeyboardLocal")] Local = 0,// Specifies that Windows key combinations are applied to the local computer.
        [EnumDescription("RedirectKeyboardRemote")] Remote = 1,// Specifies that Windows key combinations are applied to the remote computer, but only when the client is running in full-screen mode.
        [EnumDescription("RedirectKeyboardFullScreen")] FullScreen = 2// Specifies that Windows key combinations applied to the remote computer at all times, even when the client is not running in full-screen mode.
    }
}
