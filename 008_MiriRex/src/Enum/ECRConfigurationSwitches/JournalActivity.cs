namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Journal mode; Dynamic is the default value.
    /// </summary>
    public enum JournalActivity
    {
        Dynamic,
        Standard,

        // The names the drivers use.
        Inactiv = Dynamic, Activ = Standard
    }
}
}
