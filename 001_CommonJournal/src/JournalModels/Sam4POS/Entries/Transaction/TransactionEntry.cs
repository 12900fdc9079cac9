/*
 * Journal entry of the Transaction kind. The base class receives the JSON object and the type, and
 * the "data" sub-object is parsed into TransactionData.
 */
using Common_Journal.JournalModels.General.Entries;
using Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction
{
    public class TransactionEntry : ASam4POSJournalEntry
    {
        public TransactionData TransactionData
        {
            get;
            set;
        }
       
        /// <summary>
        /// Builds an entry with no JSON and leaves TransactionData null, so ToString returns an
        /// empty string.
        /// </summary>
        public TransactionEntry() : base(null,Sam4POSEntryType.Transaction)
        {
            
        }

        public TransactionEntry(JObject pJObject) : base(pJObject, Sam4POSEntryType.Transaction)
        {
            TransactionData = new TransactionData(pJObject.Value<JObject>("data"));
        }


        public override string ToString()
        {
            string res="";
            if(TransactionData!=null)
                res+=TransactionData.ToString();
            return res;
        }
    }
}
