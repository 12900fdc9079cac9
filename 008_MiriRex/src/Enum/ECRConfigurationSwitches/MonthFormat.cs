namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Month printed as a number or as text.
    /// </summary>
    public enum MonthFormat
    {
        Numeric,
        Alphanumeric
    }
}
