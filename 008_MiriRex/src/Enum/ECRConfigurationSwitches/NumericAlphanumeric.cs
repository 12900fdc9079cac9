namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Format choice: numeric (0) or alphanumeric (1).
    /// </summary>
    public enum NumericAlphanumeric
    {
        Numeric,
        Alphanumeric
    }
}
}
