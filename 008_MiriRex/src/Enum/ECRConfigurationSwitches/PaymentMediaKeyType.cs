namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Payment key kind; Cash is the default value.
    /// </summary>
    public enum PaymentMediaKeyType
    {
        Cash,
        Check,
        Card,
        Coupon,
        Credit,
        Change
    }
}
