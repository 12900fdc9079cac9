namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Month display choice: numeric (0) or alphanumeric (1).
    /// </summary>
    public enum MonthFormat
    {
        Numeric,
        Alphanumeric
    }
}
}
