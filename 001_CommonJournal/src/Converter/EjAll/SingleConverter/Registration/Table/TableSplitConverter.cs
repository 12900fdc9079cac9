/*
 * Reads the source and target table of a table split from the sub-records of a header record into
 * a TableSplitReceipt.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration.Table
    {
    public static class TableSplitConverter
        {
        public static TableSplitReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
            {
            var result=new TableSplitReceipt();

            //table specific
            foreach (var content in pHeaderContent.Value)
                {
                // The sub-record list is iterated without a null check, so the caller must pass
                // one. Individual null or incomplete records are skipped.
                if (content != null && content.Classification != null && content.Content != null)
                    {
                    var classi = content.Classification;
                    if (classi.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.TableNumber)
                        {
                        // Field 0 is the table being split and field 1 is the target table. A
                        // later TableNumber record overwrites both.
                        result.TableNumber = content.Content.GetContentAsLong(0);
                        result.TargetTable = content.Content.GetContentAsLong(1);
                        }
                    }
                }

            return result;
            }
        }
    }
