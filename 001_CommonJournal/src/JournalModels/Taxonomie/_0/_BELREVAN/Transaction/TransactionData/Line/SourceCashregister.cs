/*
 * Names the cash register and slave a line comes from, both as strings.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    public class SourceCashregister
    {
        public string id { get; set; }
        public string slave_id { get; set; }
    }
}
