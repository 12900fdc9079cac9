/*
 * Turns a header-and-content record group into a programming receipt by copying the content
 * records, rendered as a list of strings, into its Content; the header record held in the key is
 * not read.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Programming;


namespace Common_Journal.Converter.IXNOVIK.Programming
{
    public static class ProgrammingReceiptConverter
    {
        public static ProgrammingReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            ProgrammingReceipt returnWert = new ProgrammingReceipt()
                                                {
                                                    Content = pHeaderContentPair.Value.GetAllAsStringList()
                                                };

            return returnWert;
        }
    }
}
