namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Decimal places for a currency, zero to eight, equal to the value.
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
