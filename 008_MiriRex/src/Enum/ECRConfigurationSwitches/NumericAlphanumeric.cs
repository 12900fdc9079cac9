namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a field takes digits only or text.
    /// </summary>
    public enum NumericAlphanumeric
    {
        Numeric,
        Alphanumeric
    }
}
