/*
 * Builds an all-clerk report from a header record and its list of content records, walking the
 * list once in order. A clerk-entry record opens a new per-clerk report and appends it to Clerks.
 * The turnover and drawer measures that follow are added to whichever clerk report was opened
 * last, so each measure belongs to the clerk entry before it. A report-counter record sets the
 * report ID, and a later one overwrites an earlier one. A null list yields a report with an empty
 * clerk list.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class AllClerkReportConverter
    {
        public static AllClerkReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, int pReportInterval)
        {
            var mClerkReport = new AllClerkReport
            {
                Clerks = new List<SingleClerkReport>(),
                ReportMode = pMode,
                ReportInterval = pReportInterval
            };

            if (pHeaderContent.Value != null)
            {
                // This starting clerk report is never added to Clerks, so any measures that arrive
                // before the first clerk entry are collected here and do not appear in the result.
                var mSingleClerkReport = new SingleClerkReport
                {
                    Measures = new MeasureList()
                };
                foreach (var record in pHeaderContent.Value)
                {
                    // Nothing in this loop catches exceptions, so a null record, classification or
                    // content throws out of the method.
                    var classification = record.Classification;
                    if (classification.ContentType == P2ContentType.ClerkEntryType)
                    {
                        mSingleClerkReport = new SingleClerkReport
                        {
                            Measures = new MeasureList()
                        };
                        // Field 0 holds the clerk number and field 1 the clerk name.
                        var mClerkNumber = record.Content.GetContentAsInt(0);
                        var mClerkName = record.Content.GetContentAsString(1);
                        mSingleClerkReport.Clerk = new Clerk(mClerkNumber, mClerkName);
                        mClerkReport.Clerks.Add(mSingleClerkReport);
                    }
                    else if (classification.ContentType ==
                             P2ContentType.ReportCounter)
                    {
                        mClerkReport.ReportID = record.Content.GetContentAsLong(0);
                    }
                    else
                    {
                        #region switch(classification.ContentType)

                        // Unknown additional-info records, and any content type not matched below,
                        // add nothing to the report.
                        if (classification.ContentType ==
                            P2ContentType.UnknownAdditionalInfoContent)
                        {
                        }
                        else if (classification.ContentType ==
                                 P2ContentType.TotalTurnoverMeasure)
                        {
                            // Both measure kinds read the receipt count from field 2 and the value
                            // from field 3. For example, a record with 14 in field 2 and 312.50 in
                            // field 3 adds a measure of 14 receipts worth 312.50 to the current
                            // clerk.
                            var mTurnover = new TurnoverInclusiveTaxesMeasure
                            {
                                CounterReceiptLevel = record.Content.GetContentAsInt(2),
                                Value = record.Content.GetContentAsDecimal(3)
                            };
                            mSingleClerkReport.Measures.Add(mTurnover);
                        }
                        else if (classification.ContentType ==
                                 P2ContentType.TotalDrawerValueMeasure)
                        {
                            var mTurnover = new TotalDrawerValueMeasure
                            {
                                CounterReceiptLevel = record.Content.GetContentAsInt(2),
                                Value = record.Content.GetContentAsDecimal(3)
                            };
                            mSingleClerkReport.Measures.Add(mTurnover);
                        }

                        #endregion
                    }
                }
            }
            return mClerkReport;
        }
    }
}
