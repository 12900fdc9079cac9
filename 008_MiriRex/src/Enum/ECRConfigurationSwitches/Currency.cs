namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Four currency slots, numbered 0 to 3.
    /// </summary>
    public enum Currency
    {
        Currency1,
        Currency2,
        Currency3,
        Currency4,
    }
}
}
