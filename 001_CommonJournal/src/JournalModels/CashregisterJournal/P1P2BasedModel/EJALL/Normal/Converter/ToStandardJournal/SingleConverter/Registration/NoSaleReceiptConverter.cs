/*
 * Maps a no-sale header and its records to a new, empty NoSaleReceipt. The argument is never read,
 * so no record content reaches the result.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    public static class NoSaleReceiptConverter
    {
        public static NoSaleReceipt Convert(KeyValuePair<Record.P1P2BasedRecord, Record.P1P2BasedRecordList> pHeaderContent)
        {
            return new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale.NoSaleReceipt();
        }
    }
}
