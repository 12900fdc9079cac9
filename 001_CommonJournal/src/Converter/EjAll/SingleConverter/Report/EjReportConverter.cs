/*
 * Chooses the electronic-journal report subtype from the header's record type and stamps it with
 * the report mode and interval. The sub-records are not read.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.EJReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class EjReportConverter
        {
        /// <summary>
        ///     baseEjReportConverter
        /// </summary>
        public static AElectronicJournalReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pMode, int pInterval)
            {
            AElectronicJournalReport result;
            // The header key and its classification must not be null.
            switch (pHeaderContent.Key.Classification.RecordType)
                {
                // The daily and Z1 daily types share DailyElectronicJournalReport, and the two
                // latest types share LatestElectronicJournalReport.
                case P1ContentType.DailyEJReport:
                case P1ContentType.DailyEJReportZ1:
                    result = new DailyElectronicJournalReport();
                    break;
                case P1ContentType.LatestEJREport:
                case P1ContentType.LatestEJReportZ1:
                    result = new LatestElectronicJournalReport();
                    break;
                // The oldest report and both full-report types all produce an
                // OldestElektronicJournal.
                case P1ContentType.OldestEJReport:
                    result = new OldestElektronicJournal();
                    break;
                case P1ContentType.FullEJReportX1:
                case P1ContentType.FullEJReportZ1:
                    result = new OldestElektronicJournal();
                    break;
                default:
                    // Any record type not listed throws NotImplementedException, so only the
                    // listed types may be passed in.
                    throw new NotImplementedException();
                }
            result.ReportMode = pMode;
            result.ReportInterval = pInterval;

            return result;
            }
        }
    }
