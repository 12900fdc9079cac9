namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Decimal separator choice: a dot (0) or a comma (1).
    /// </summary>
    public enum DecimalPointSymbol
    {
        Dot,
        Comma,
    }
}
}
