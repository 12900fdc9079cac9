/*
 * Produces an HourlyReport that carries only the report mode and interval the caller passes in. No
 * measures or header are filled in.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    public static class HourlyReportConverter
    {
        /// <summary>
        /// Returns a new report on every call, with pReportMode and pI copied unchanged into
        /// ReportMode and ReportInterval.
        /// </summary>
        public static HourlyReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
        {
            HourlyReport Result = new HourlyReport()
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };
            return Result;
        }
    }
}
