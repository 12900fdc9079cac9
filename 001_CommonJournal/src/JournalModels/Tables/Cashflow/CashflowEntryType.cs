/*
 * Payment is 0 and the default; Unknown is 5 rather than last.
 */
namespace Common_Journal.JournalModels.Tables.Cashflow
{
    public enum CashflowEntryType
    {
        Payment, ExpectedDrawerStateFinancialZ1, DirectDrawerAccess, ReturnedMoney, DrawerReset, Unknown, OtherReport
    }
}
