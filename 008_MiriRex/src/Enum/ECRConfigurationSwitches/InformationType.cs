namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Kinds of information value: amount, item count, coupon or weight.
    /// </summary>
    public enum InformationType
    {
        Amount,
        ItemCount,
        Coupon,
        Weight,
    }
}
}
