namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// PLU kinds numbered 0 to 3; the six trailing members, ByNumber to ShortAndLongInformation,
    /// take the new values 4 through 9.
    /// </summary>
    public enum PluType
    {
        Normal,
        Coupon,
        Deposit,
        Agency,

        // The names the drivers use.
        ByNumber, ByEan, ByWeight, ShortInformation, LongInformation, ShortAndLongInformation
    }
}
}
