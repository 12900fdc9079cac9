/*
 * Builds an open-table report that lists each open table from the content list, with the report
 * counter setting the report ID. Every record is handled in its own try block. Incomplete records
 * are skipped silently, while a record whose fields fail to read adds a note to the report instead
 * of stopping the conversion. A null list gives an empty table list.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class OpenTableReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, int pInterval)
        {
            var mOpenTableReport = new Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport
            {
                ReportMode = pMode,
                ReportInterval = pInterval,
                Tables = new TableInformationList()
            };

            if (pHeaderContent.Value != null)
            {
                foreach (var record in pHeaderContent.Value)
                {
                    try
                    {
                        // A null record, classification or content is skipped without adding a
                        // note.
                        if (record == null || record.Classification == null || record.Content == null)
                        {
                            continue;
                        }
                        if (record.Classification.ContentType == P2ContentType.ReportCounter)
                        {
                            mOpenTableReport.ReportID = record.Content.GetContentAsLong(0);
                        }
                        else if (record.Classification.ContentType ==
                                 P2ContentType.TableInformation)
                        {
                            // Field 0 is the owning cashier's name, field 1 the table ID and field
                            // 2 the current balance. All three are read before the entry is built,
                            // so a failed read adds no partial table. The owner number is always
                            // 0.
                            var cashierName = record.Content.GetContentAsString(0);
                            var tableId = record.Content.GetContentAsLong(1);
                            var currentValue = record.Content.GetContentAsDecimal(2);
                            var ti = new TableInformation
                            {
                                BalanceAsSum = currentValue,
                                TableID = tableId,
                                TableOwner = new Clerk(0, cashierName)
                            };
                            mOpenTableReport.Tables.Add(ti);
                        }
                    }
                    catch (Exception)
                    {
                        // One note is added per failed record, so three unreadable records give
                        // three identical notes.
                        mOpenTableReport.AddNote(NoteSender.Interpreter, "could not interprete correctly");
                    }
                }
            }
            return mOpenTableReport;
        }
    }
}
