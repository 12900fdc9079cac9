namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Scope of rounding: all media (0) or cash only (1).
    /// </summary>
    public enum EuropeanRoundingEffect
    {
        AllMedia,
        CashOnly,
    }
}
}
