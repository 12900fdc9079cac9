/*
 * Builds an open-table report that lists, for each table information record, the owning clerk,
 * table ID and open balance, plus the report ID from the counter record. A record that throws
 * while being read adds an interpreter note to the report instead of stopping the loop.
 */
#region

using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class OpenTableReportConverter
        {
        public static OpenTableReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pMode, int pInterval)
            {
            var result = new OpenTableReport
                {
                ReportMode = pMode,
                ReportInterval = pInterval,
                Tables = new TableInformationList()
                };


            // A null sub-record list leaves the table list empty.
            if (pHeaderContent.Value != null)
                {
                foreach (var record in pHeaderContent.Value)
                    {
                    try
                        {
                        // Null records and records without classification or content are skipped
                        // silently, without a note. The counter record's field 0 holds the report
                        // ID.
                        if (record == null || record.Classification == null || record.Content == null)
                            {
                            continue;
                            }

                        if (record.Classification.ContentType ==
                            JournalModels.P1P2BasedModel.Enum.P2ContentType.ReportCounter)
                            {
                            result.ReportID = record.Content.GetContentAsLong(0);
                            }
                        else if (record.Classification.ContentType ==
                                 JournalModels.P1P2BasedModel.Enum.P2ContentType.TableInformation)
                            {
                            // Field 0 is the clerk name, field 1 the table ID and field 2 the open
                            // amount.
                            var clerkName = record.Content.GetContentAsString(0);
                            var tableID = record.Content.GetContentAsLong(1);
                            var openAmount = record.Content.GetContentAsDecimal(2);

                            // The clerk is built from its name, with 0 as the first constructor
                            // argument.
                            var newSingleTableEntry = new TableInformation
                                {
                                BalanceAsSum = openAmount,
                                TableID = tableID,
                                TableOwner = new Clerk(0, clerkName)
                                };
                            result.Tables.Add(newSingleTableEntry);
                            }
                        }
                    catch (Exception)
                        {
                        // One note is added per failing record, and an entry whose fields fail to
                        // read is never added to the table list.
                        result.AddNote(NoteSender.Interpreter, "could not interprete correctly");
                        }
                    }
                }
            return result;
            }
        }
    }
