/*
 * Register id and slave id that TransactionHead.closing_cash_register points to.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head
{
    public class ClosingCashregister
    {
        public string id { get; set; }
        public string slave_id { get; set; }
    }
}
