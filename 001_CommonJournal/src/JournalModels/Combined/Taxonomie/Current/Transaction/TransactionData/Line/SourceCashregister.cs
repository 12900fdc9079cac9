/*
 * Register id and slave id that ATransactionLine.source_cash_register uses to tell where a line
 * came from.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    public class SourceCashregister
    {
        public string id { get; set; }
        public string slave_id { get; set; }
    }
}
