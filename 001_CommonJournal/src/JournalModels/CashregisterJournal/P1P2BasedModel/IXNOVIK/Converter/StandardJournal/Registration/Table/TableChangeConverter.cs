/*
 * Reads a table transfer: it takes the source and target table numbers from the FromTableToTable
 * record in the content list and ignores all other records.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration.Table
{
    public static class TableChangeConverter
    {
        public static TableChangeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            TableChangeReceipt ret = new TableChangeReceipt();

            // A null content list returns a receipt with both table numbers left at their
            // defaults.
            if (pHeaderContentPair.Value != null)
            {
                foreach (P1P2BasedRecord record in pHeaderContentPair.Value)
                {
                    if (record != null && record.Classification != null)
                    {
                        if (record.Classification.ContentType == P2ContentType.FromTableToTable && record.Content != null)
                        {
                            // Field 0 is the source table and field 1 is the target. If several
                            // such records appear, the last one wins.
                            ret.TableNumber = record.Content.GetContentAsLong(0);
                            ret.TargetTable = record.Content.GetContentAsLong(1);
                        }
                    }
                }
            }

            return ret;
        }
    }
}
