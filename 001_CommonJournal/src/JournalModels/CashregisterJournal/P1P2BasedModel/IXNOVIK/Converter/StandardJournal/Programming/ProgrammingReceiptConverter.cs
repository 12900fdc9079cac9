/*
 * Builds a programming receipt whose Content is the pair's content list rendered as strings
 * through GetAllAsStringList. Only pHeaderContentPair.Value is read, every record in it is kept
 * whatever its content type, and the header record is ignored.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Programming
{
    public static class ProgrammingReceiptConverter
    {
        public static ProgrammingReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            return (new ProgrammingReceipt()
            {
                Content = pHeaderContentPair.Value.GetAllAsStringList()
            });
        }
    }
}
