/*
 * Serializable pair of a group id and a group name.
 */
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class Group
    {
        public long ID { get; set; }
        public string Name { get; set; }
    }
}
