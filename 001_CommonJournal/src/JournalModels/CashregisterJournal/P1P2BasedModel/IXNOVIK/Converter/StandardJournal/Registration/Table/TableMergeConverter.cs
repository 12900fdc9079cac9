/*
 * Reads a table merge: the FromTableToTable record gives the source table in field 0 and the
 * target table in field 1, and all other records are ignored.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration.Table
{
    public static class TableMergeConverter
    {
        public static TableMergeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            TableMergeReceipt ret = new TableMergeReceipt();

            // Unlike TableChangeConverter, this has no null check on the content list, so the list
            // must be present.
            foreach (P1P2BasedRecord record in pHeaderContentPair.Value)
            {
                if (record != null && record.Classification != null && record.Content != null)
                {
                    if (record.Classification.ContentType == P2ContentType.FromTableToTable)
                    {
                        // If several transfer records occur, the last pair read is kept; with
                        // none, both numbers stay at their defaults.
                        ret.TableNumber = record.Content.GetContentAsLong(0);
                        ret.TargetTable = record.Content.GetContentAsLong(1);
                    }
                }
            }

            return ret;
        }
    }
}
