/*
 * Returns a fresh no-sale receipt for a header; the header and its records are not read, so every
 * result is an empty NoSaleReceipt.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
{
    public static class NoSaleReceiptConverter
    {
        public static NoSaleReceipt Convert(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            NoSaleReceipt resNoSaleReceipt = new NoSaleReceipt();

            return resNoSaleReceipt;
        }
    }
}
