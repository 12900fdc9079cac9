/*
 * Returns a drawer-state report for a money declaration with only mode and interval set. No
 * records are read, so the counted, expected and difference values stay unassigned. ByCurrencies
 * and ByPaymentTypes are also not assigned here, unlike in the drawer report converter.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    /// <summary>
    /// Declared internal, so only code in this assembly can call it.
    /// </summary>
    internal class MoneyDeclarationReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport.ActualDrawerStateReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pReportMode, int pI)
        {
            var mMoneyDeclarationReport = new Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport.ActualDrawerStateReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            return mMoneyDeclarationReport;
        }
    }
}
