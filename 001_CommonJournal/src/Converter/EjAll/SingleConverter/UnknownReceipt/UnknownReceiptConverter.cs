/*
 * Turns a header record and its record list into an unknown receipt. The input pair is never read,
 * so every call returns a new, empty receipt.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.Converter.EjAll.SingleConverter.UnknownReceipt
{
    public static class UnknownReceiptConverter
    {
        public static Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special.UnknownReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var returnReceipt = new Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special.UnknownReceipt();
            return returnReceipt;
        }
    }
}
