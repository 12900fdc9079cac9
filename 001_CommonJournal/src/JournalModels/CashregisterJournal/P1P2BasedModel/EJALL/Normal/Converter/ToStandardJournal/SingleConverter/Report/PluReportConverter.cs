/*
 * Builds a PLU report from a content list. The report counter sets the ID, each PLU record adds
 * one line with ID, name, count and amount, and the total record sets the summed count and amount.
 * Nothing is caught, so a null record, classification or content, or an unreadable field, throws
 * out of the method. A null list gives an empty report.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class PluReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, int pInterval)
        {
            var mPluReport = new Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport
            {
                SinglePlus = new PluReportSinglePluList(),
                ReportMode = pMode,
                ReportInterval = pInterval
            };

            if (pHeaderContent.Value != null)
            {
                foreach (var record in pHeaderContent.Value)
                {
                    var mClassification = record.Classification;
                    if (mClassification.ContentType == P2ContentType.ReportCounter)
                    {
                        mPluReport.ReportID = record.Content.GetContentAsLong(0);
                    }
                    else if (mClassification.ContentType == P2ContentType.PluReportTotal)
                    {
                        // The totals read fields 2 and 3, the same positions as the count and
                        // amount of single PLU lines. A later total record overwrites an earlier
                        // one.
                        mPluReport.SumCount = record.Content.GetContentAsDecimal(2);
                        mPluReport.SumAmount = record.Content.GetContentAsDecimal(3);
                    }
                    else if (mClassification.ContentType == P2ContentType.ReportPlu)
                    {
                        var mSinglePlu = new PluReportSinglePlu();
                        // Field 0 is the PLU ID and field 1 its name. The count is read as a whole
                        // number (long), while SumCount is a decimal.
                        mSinglePlu.PluID = record.Content.GetContentAsLong(0);
                        mSinglePlu.PluName = record.Content.GetContentAsString(1);
                        mSinglePlu.Count = record.Content.GetContentAsLong(2);
                        mSinglePlu.Amount = record.Content.GetContentAsDecimal(3);
                        mPluReport.SinglePlus.Add(mSinglePlu);
                    }
                }
            }

            return mPluReport;
        }
    }
}
