/*
 * Numbered from zero: Cash is 0 and the default, and Unknown is 3, between Credit and Check.
 */
namespace Common_Journal.JournalModels.Tables.Cashflow
{
    public enum CashFlowType
    {
        Cash, ElectronicCash, Credit, Unknown, Check, ForeignCurrency, Coupon, Other
    }
}
