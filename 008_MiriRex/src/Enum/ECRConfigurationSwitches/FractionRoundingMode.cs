namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// How fractions are rounded; RoundDown is the default value.
    /// </summary>
    public enum FractionRoundingMode
    {
        RoundDown,
        RoundOff,
        RoundUp,
    }
}
