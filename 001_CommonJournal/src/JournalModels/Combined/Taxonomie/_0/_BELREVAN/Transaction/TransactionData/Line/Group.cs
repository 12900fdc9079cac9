/*
 * Pairs a numeric group ID with a group name, with no logic.
 */
using System;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [Serializable]
    public class Group
    {
        public long ID { get; set; }
        public string Name { get; set; }
    }
}
