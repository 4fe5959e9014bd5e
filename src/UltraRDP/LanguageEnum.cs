namespace UltraRDP
{
    /// <summary>
    /// Class represents application language.
    /// </summary>
    public enum LanguageEnum
    {
        [EnumDescription("English")] enUS = 0,
        [EnumDescription("Russian")] ruRU = 1,
    }
}
