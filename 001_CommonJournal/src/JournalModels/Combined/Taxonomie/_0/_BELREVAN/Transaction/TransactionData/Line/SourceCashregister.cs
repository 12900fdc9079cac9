/*
 * Names the source cash register of a line by id and slave id.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    public class SourceCashregister
    {
        public string id { get; set; }

        public string slave_id { get; set; }
    }
}
