/*
 * Builds a report covering every clerk by walking the record's content lines in order. A
 * clerk-entry line starts a new per-clerk report, and the turnover and drawer measure lines that
 * follow it are added to that clerk until the next clerk entry. A report-counter line sets the
 * report ID. Mode and interval come from the caller, not from the record.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
{
    public static class AllClerkReportConverter
    {
        public static AllClerkReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, int pReportInterval)
        {
            var mAllClerkReport = new AllClerkReport()
            {
                Clerks = new List<SingleClerkReport>(),
                ReportMode = pMode,
                ReportInterval = pReportInterval
            };

            // Value holds the content lines; when it is null the result keeps its empty clerk list
            // and no report ID is set.
            var p2Content = pHeaderContent.Value;

            if (p2Content != null)
            {
                // This first per-clerk report is never added to Clerks, so any measure lines that
                // come before the first clerk entry do not appear in the result.
                var msingleClerkReport = new SingleClerkReport()
                {
                    Measures = new JournalModels.StandardJournal.Current.Receipt.Report.Measures.List.MeasureList()
                };

                foreach (var item in p2Content)
                {
                    var mclassification = item.Classification;

                    // Content types not matched by any branch below, like the
                    // unknown-additional-info type, are skipped.
                    if (mclassification.ContentType == P2ContentType.ClerkEntryType)
                    {
                        msingleClerkReport = new SingleClerkReport()
                        {
                            Measures = new JournalModels.StandardJournal.Current.Receipt.Report.Measures.List.MeasureList()
                        };

                        // In a clerk-entry line, field 0 holds the clerk ID and field 1 holds the
                        // name.
                        int mClerkID = item.Content.GetContentAsInt(0);
                        string mClerkName = item.Content.GetContentAsString(1);

                        msingleClerkReport.Clerk = new JournalModels.General.Clerk(mClerkID, mClerkName);

                        // The report is added before its measures are read; since the same object
                        // is still held in msingleClerkReport, the later measure lines still reach
                        // it through that reference.
                        mAllClerkReport.Clerks.Add(msingleClerkReport);
                    }
                    else if (mclassification.ContentType == P2ContentType.ReportCounter)
                    {
                        // If more than one counter line appears, the last one read sets the ID.
                        mAllClerkReport.ReportID = item.Content.GetContentAsLong(0);
                    }
                    else if (mclassification.ContentType == P2ContentType.UnknownAdditionalInfoContent)
                    {
                    }
                    else if (mclassification.ContentType == P2ContentType.TotalTurnoverMeasure)
                    {
                        // Fields 2 and 3 give the receipt-level counter and the amount; fields 0
                        // and 1 are not read.
                        var mGrossMeasure = new GrossMeasure()
                        {
                            CounterReceiptLevel = item.Content.GetContentAsInt(2),
                            Value = item.Content.GetContentAsDecimal(3)
                        };

                        msingleClerkReport.Measures.Add(mGrossMeasure);
                    }
                    else if (mclassification.ContentType == P2ContentType.TotalDrawerValueMeasure)
                    {
                        // The drawer line is read with the same layout as the turnover line:
                        // counter in field 2, amount in field 3.
                        var mDrawerMeasure = new TotalDrawerValueMeasure()
                        {
                            CounterReceiptLevel = item.Content.GetContentAsInt(2),
                            Value = item.Content.GetContentAsDecimal(3)
                        };

                        msingleClerkReport.Measures.Add(mDrawerMeasure);
                    }
                }
            }

            return mAllClerkReport;
        }
    }
}
