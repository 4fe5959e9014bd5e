namespace UltraRDP
{
    /// <summary>
    /// Class represents sound redirection parameter.
    /// </summary>
    public enum RedirectSound
    {
        [EnumDescription("RedirectSoundLocal")] Local = 0,// Bring to this Machine.
        [EnumDescription("RedirectSoundRemote")] Remote = 1,// Leave on Remote Computer.
        [EnumDescription("RedirectSoundNone")] None = 2// Do not Play.
    }
}
