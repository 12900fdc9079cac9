namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Five currency symbol choices, with Dollar as the default 0.
    /// </summary>
    public enum CurrencySymbol
    {
        Dollar,
        Star,
        Euro,
        Pound,
        Space
    }
}
}
