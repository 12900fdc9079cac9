namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a report shows detail lines or totals only.
    /// </summary>
    public enum DetailTotal
    {
        Detail,
        TotalOnly,

        // The names the drivers use.
        Total = TotalOnly
    }
}
}
