/*
 * A numeric group id paired with its name, with no behavior.
 */
using System;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class Group
    {
        public long ID { get; set; }
        public string Name { get; set; }
    }
}
