namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow
{
    /// <summary>
    /// Used to specify the payment type of this cashflow row. Please note that direct drawer access, drawer reset and ReturnedMoney is represented by cashflow too.
    /// With targeting to this types, you still have to observe the accountInfo.
    /// For e.g.: If Payout/PayIn was given, the CashflowEntryType is Payment but the accountInfo contains MoneyIn or MoneyOUt "change" types.
    /// Also: In such cases the CashflowEntryType will be payment, but the header will be a CashRegisterAccess. 
    /// </summary>
    public enum CashflowEntryType
    {

        /// <summary>
        /// Any payment type Like, Payout, PayIn, Payment, Loan or Pickup.
        /// </summary>
        Payment,

        /// <summary>
        /// X or Z Report regarding the money in drawer.
        /// </summary>
        ExpectedDrawerStateFinancialZ1,

        /// <summary>
        /// Opening cashdrawer, for extra money insertion.
        /// </summary>
        DirectDrawerAccess,

        /// <summary>
        /// Change money return.
        /// </summary>
        ReturnedMoney,

        /// <summary>
        /// Cashdrawer measures reset.
        /// </summary>
        DrawerReset,

        /// <summary>
        /// Unknown and rare types etc.
        /// </summary>
        Unknown,

        /// <summary>
        /// Reports other than the expected drawer state. As the last member it has the highest
        /// value, 6.
        /// </summary>
        OtherReport
    }
}
