namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Four charge and discount functions, with Unknown last at 4.
    /// </summary>
    public enum ChargeDiscountFunction
    {
        PlusMinus1,
        PlusMinus2,
        Percent1,
        Percent2,
        Unknown
    }
}
}
