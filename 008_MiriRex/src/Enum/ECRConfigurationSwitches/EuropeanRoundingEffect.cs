namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Which payment media the rounding applies to.
    /// </summary>
    public enum EuropeanRoundingEffect
    {
        AllMedia,
        CashOnly,
    }
}
