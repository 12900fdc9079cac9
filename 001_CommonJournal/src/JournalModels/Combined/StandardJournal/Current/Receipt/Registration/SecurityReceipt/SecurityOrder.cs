using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.SecurityReceipt
{
    /// <summary>
    /// Class model of a SecurityOrderMessage
    /// </summary>
    public class SecurityOrder : TableBalanceChangedReceipt
    {
    }
}
