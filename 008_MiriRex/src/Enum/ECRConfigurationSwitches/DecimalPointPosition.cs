namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Decimal place count shown by the number of letters.
    /// </summary>
    public enum DecimalPointPosition
    {
        X,
        Xx,
        Xxx,
        Xxxx
    }
}
