/*
 * Converts a table-merge record group into a TableMergeReceipt holding the source table in
 * TableNumber and the destination in TargetTable. Only FromTableToTable records are read, and null
 * records or records without classification or content are skipped.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;

namespace Common_Journal.Converter.IXNOVIK.Registration.Table
{
    public static class TableMergeConverter
    {
        public static TableMergeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            TableMergeReceipt returnWert = new TableMergeReceipt();

            foreach (var currentRecord in pHeaderContentPair.Value)
            {
                if (currentRecord != null)
                {
                    if (currentRecord.Classification != null)
                    {
                        if (currentRecord.Content != null)
                        {
                            switch (currentRecord.Classification.ContentType)
                            {
                                // Field 0 is the source and field 1 the target. For example,
                                // fields ["4", "9"] give TableNumber 4 and TargetTable 9, and a
                                // second such record overwrites both numbers.
                                case P2ContentType.FromTableToTable:
                                    returnWert.TableNumber = currentRecord.Content.GetContentAsLong(0);
                                    returnWert.TargetTable = currentRecord.Content.GetContentAsLong(1);
                                    break;
                            }
                        }
                    }
                }
            }

            return returnWert;
        }
    }
}
