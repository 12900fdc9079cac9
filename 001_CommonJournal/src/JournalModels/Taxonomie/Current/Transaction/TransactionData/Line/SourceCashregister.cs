/*
 * Two string identifiers of the register a line came from.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    public class SourceCashregister
    {
        public string id { get; set; }
        public string slave_id { get; set; }
    }
}
