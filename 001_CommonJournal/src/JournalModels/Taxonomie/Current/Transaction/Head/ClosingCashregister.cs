/*
 * Two string identifiers for the register a transaction was closed on.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head
{
    public class ClosingCashregister
    {
        public string id { get; set; }
        public string slave_id { get; set; }
    }
}
