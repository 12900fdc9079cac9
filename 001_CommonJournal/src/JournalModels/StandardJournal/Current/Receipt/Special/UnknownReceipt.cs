using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special
{
    /// <summary>
    /// Receipt whose type could not be identified; its raw datasets are kept as strings.
    /// </summary>
    public class UnknownReceipt : AReceipt
    {
        /// <summary>
        /// Every element in list is a dataset
        /// </summary>
        public List<string> Data { get; set; }

        public UnknownReceipt() : base() { }
    }
}
