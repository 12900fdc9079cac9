namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// PLU kind; Normal is the default value.
    /// </summary>
    public enum PluType
    {
        Normal,
        Coupon,
        Deposit,
        Agency,
    }
}
