/*
 * Turns a table-split header and its records into a TableSplitReceipt that holds only the two
 * table numbers, both read from the TableNumber record.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Table
{
    /// <summary>
    /// Enthält Funktionen um Buchungsbelege des Typs "Tischsplit" aus einem EJAll Journal in die standardisierte Journaldatenstruktur zu konvertieren.
    /// </summary>
    public static class TableSplitConverter
    {
        public static TableSplitReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            TableSplitReceipt actReceipt = new TableSplitReceipt();
            // Unlike the other table converters, this one does not check Value for null before the
            // loop, so the body list must be present.
            foreach (P1P2BasedRecord record in pHeaderContent.Value)
            {
                if (record != null && record.Classification != null && record.Content != null)
                {
                    if (record.Classification.ContentType == P2ContentType.TableNumber)
                    {
                        // One TableNumber record carries both tables: field 0 goes to TableNumber
                        // and field 1 to TargetTable. A later TableNumber record overwrites both.
                        actReceipt.TableNumber = record.Content.GetContentAsLong(0);
                        actReceipt.TargetTable = record.Content.GetContentAsLong(1);
                    }
                }
            }
            return actReceipt;
        }
    }
}
