namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Payment media key kinds numbered 0 to 5. Foreign takes the next value, 6, and the other
    /// aliases share their values with Cash, Check, Card, Coupon and Credit.
    /// </summary>
    public enum PaymentMediaKeyType
    {
        Cash,
        Check,
        Card,
        Coupon,
        Credit,
        Change,

        // The names the drivers use.
        Foreign, CashPayment = Cash, CheckPayment = Check, Cheque = Check, CouponPayment = Coupon, CreditCardPayment = Card,
        CreditVoucher = Credit
    }
}
}
