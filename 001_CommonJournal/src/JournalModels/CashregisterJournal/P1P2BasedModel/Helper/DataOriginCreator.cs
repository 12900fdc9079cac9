/*
 * Builds a DataOriginInfo for a record, combining its source file, its position in the list and
 * its receipt number and date. This lets validation messages point back to where the record came
 * from.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper
{
    public static class DataOriginCreator
    {
        public static DataOriginInfo CreateDataOriginFromRecord(P1P2BasedRecord pRecord, P1P2BasedRecordList pRecords)
        {
            // Without the record, its DataOrigin or the list, no origin can be built, and callers
            // get null.
            if (pRecord == null || pRecord.DataOrigin == null)
            {
                return null;
            }

            if (pRecords == null)
            {
                return null;
            }

            return new DataOriginInfo()
            {
                IndexReference = pRecords.IndexOf(pRecord),

                OriginalFile = pRecord.DataOrigin.OriginalFile,
                ReceiptReference = new ReceiptReference()
                {
                    ReceiptNumber = pRecord.GetReceiptNumber(),
                    ReceiptDate = pRecord.GetDate()
                }
            };
        }
    }
}
