namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Rounding scheme; NoEuropeanRounding is the default value.
    /// </summary>
    public enum EuropeanRoundingMode
    {
        NoEuropeanRounding,
        SwitzerlandRounding,
        DanishRounding
    }
}
