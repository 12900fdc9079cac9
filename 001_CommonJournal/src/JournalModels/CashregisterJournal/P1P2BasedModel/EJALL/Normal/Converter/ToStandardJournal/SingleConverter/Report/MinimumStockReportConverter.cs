/*
 * Returns a minimum-stock report that carries only the given mode and interval. The header and
 * content list are not read, so no stock items and no report ID are filled.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport;
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class MinimumStockReportConverter
    {
        /// <summary>
        /// The pair is never touched, so a null key or null list causes no error here.
        /// </summary>
        public static Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pReportMode, int pI)
        {
            var mPluStockReport = new Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };
            return mPluStockReport;
        }
    }
}
