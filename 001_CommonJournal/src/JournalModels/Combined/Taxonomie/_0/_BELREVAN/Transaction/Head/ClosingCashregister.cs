/*
 * References the closing cash register by id and slave id.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head
{
    public class ClosingCashregister
    {
        public string id { get; set; }
        public string slave_id { get; set; }
    }
}
