namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Multiplier steps from one to a thousand, numbered 0 to 3.
    /// </summary>
    public enum Multiplier
    {
        One,
        Ten,
        Hundred,
        Thousend
    }
}
}
