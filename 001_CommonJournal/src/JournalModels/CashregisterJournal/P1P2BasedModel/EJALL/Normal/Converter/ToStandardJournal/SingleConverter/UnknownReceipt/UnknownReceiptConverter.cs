/*
 * Maps any header and content pair to a new, empty UnknownReceipt. The input is never read, so
 * neither the header nor its content list is checked.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.UnknownReceipt
{
    public static class UnknownReceiptConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Special.UnknownReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            return new Combined.StandardJournal.Current.Receipt.Special.UnknownReceipt();
        }
    }
}
