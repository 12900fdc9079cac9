/*
 * Declares a receipt that keeps its content as raw text lines in Data, without setting a
 * ReceiptMainType.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special
{
    public class UnknownReceipt : AReceipt
    {
        public List<string> Data { get; set; }
        public UnknownReceipt()
        {
        }
    }
}
