namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a report shows detail lines or totals only.
    /// </summary>
    public enum DetailTotal
    {
        Detail,
        TotalOnly,
    }
}
