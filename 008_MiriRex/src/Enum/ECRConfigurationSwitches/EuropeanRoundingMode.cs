namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Rounding modes numbered 0 to 2. The aliases Single, Individual and End reuse these three
    /// values in order.
    /// </summary>
    public enum EuropeanRoundingMode
    {
        NoEuropeanRounding,
        SwitzerlandRounding,
        DanishRounding,

        // The names the drivers use.
        Single = NoEuropeanRounding, Individual = SwitzerlandRounding, End = DanishRounding
    }
}
}
