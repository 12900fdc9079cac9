namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// How fractions are rounded; RoundDown is the default value.
    /// </summary>
    public enum FractionRoundingMode
    {
        RoundDown,
        RoundOff,
        RoundUp,

        // The names the drivers use.
        Standard = RoundOff
    }
}
}
