/*
 * Flattens the records under a programming receipt header into plain text lines, one "ContentType:
 * content" line per record. A null record list throws instead of yielding an empty receipt.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Programming
{
    public static class ProgrammingReceiptConverter
    {
        public static ProgrammingReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
        {
            if (pKeyValuePair.Value == null)
            {
                throw new ArgumentNullException();
            }

            ProgrammingReceipt tResult = new ProgrammingReceipt() { Content = new List<string>() };
            foreach (P1P2BasedRecord tRecord in pKeyValuePair.Value)
            {
                if (tRecord != null && tRecord.Classification != null)
                {
                    {
                        // Records without a classification are skipped. A record with null Content
                        // still yields a line, which ends right after the colon and space.
                        tResult.Content.Add(tRecord.Classification.ContentType.ToString() + ": " + tRecord.Content?.ToString());
                    }
                }
            }
            return tResult;
        }
    }
}
