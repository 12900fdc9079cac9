namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Payment types numbered 0 to 14, from Cash through Unknown. They cover five credit slots, a
    /// media total and four foreign currencies.
    /// </summary>
    public enum PaymentType
    {
        Cash,
        Check,
        Card,
        Coupon,
        Credit1,
        Credit2,
        Credit3,
        Credit4,
        Credit5,
        MediaTotal,
        ForeignCurrency1,
        ForeignCurrency2,
        ForeignCurrency3,
        ForeignCurrency4,
        Unknown,
    }
}
}
