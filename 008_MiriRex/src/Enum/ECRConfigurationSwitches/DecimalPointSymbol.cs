namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Character used as decimal separator.
    /// </summary>
    public enum DecimalPointSymbol
    {
        Dot,
        Comma,
    }
}
