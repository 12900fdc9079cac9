using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Programming;

namespace Common_Journal.Converter.EjAll.SingleConverter.Programming
{
    /// <summary>
    /// Converts one Zusatztext into ProgrammingReceipt
    /// </summary>
    public static class ProgrammingReceiptConverter
    {
        /// <summary>
        /// Converts KeyValuePair into a list of ProgrammingReceipts.
        /// </summary>
        /// <param name="pKeyValuePair">The input</param>
        /// <returns>Returns a Programming Receipt</returns>
        public static ProgrammingReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
        {
            // Only the record list is checked; a null list stops conversion here, while a null key
            // is never read.
            if (pKeyValuePair.Value == null)
                throw new ArgumentNullException();
            //should only happen when the data is broken.

            ProgrammingReceipt progReceipt = new ProgrammingReceipt
                {
                    Content = new List<string>()
                };

            // Each record becomes one line "ContentType: Content", in journal order.
            foreach (P1P2BasedRecord record in pKeyValuePair.Value)
            {
                // Null records and records without a classification are skipped, so an empty list
                // yields a receipt with no lines.
                if (record == null)
                    continue;
                if (record.Classification == null)
                    continue;

                progReceipt.Content.Add(record.Classification.ContentType + ": " + record.Content);
            }

            return progReceipt;
        }

    }
}
