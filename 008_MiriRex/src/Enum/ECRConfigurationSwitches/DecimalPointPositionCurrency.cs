namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Decimal place counts from zero to eight, where each member's value equals the count it
    /// names.
    /// </summary>
    public enum DecimalPointPositionCurrency
    {
        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
    }
}
}
