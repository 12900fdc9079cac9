namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Display language choices, with English as the default 0.
    /// </summary>
    public enum ECRLanguage
    {
        English,
        Spanish,
        French,
        German,
    }
}
}
