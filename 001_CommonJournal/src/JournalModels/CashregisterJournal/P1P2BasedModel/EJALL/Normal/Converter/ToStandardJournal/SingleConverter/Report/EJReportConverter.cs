/*
 * Picks the concrete electronic-journal report class from the header record's record type, then
 * sets mode and interval on it. The content list is not read, so the result carries no entries
 * from it.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    #region using

    #endregion

    public static class EjReportConverter
    {
        public static AElectronicJournalReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, int pInterval)
        {
            AElectronicJournalReport mEjReport;
            // The header key must carry a classification; a null key or classification throws
            // here.
            var mContentType = pHeaderContent.Key.Classification.RecordType;
            // The two daily variants share one class, and the two latest variants share another.
            // The oldest type and both full variants produce OldestElektronicJournal. Any other
            // record type throws NotImplementedException, so callers must send only these seven
            // types here.
            switch (mContentType)
            {
                case P1ContentType.DailyEJReport:
                case P1ContentType.DailyEJReportZ1:
                    mEjReport = new DailyElectronicJournalReport();
                    break;
                case P1ContentType.LatestEJREport:
                case P1ContentType.LatestEJReportZ1:
                    mEjReport = new LatestElectronicJournalReport();
                    break;
                case P1ContentType.OldestEJReport:
                    mEjReport = new OldestElektronicJournal();
                    break;
                case P1ContentType.FullEJReportX1:
                case P1ContentType.FullEJReportZ1:
                    mEjReport = new OldestElektronicJournal();
                    break;
                default:
                    throw new NotImplementedException();
            }
            mEjReport.ReportMode = pMode;
            mEjReport.ReportInterval = pInterval;
            return mEjReport;
        }
    }
}
