/*
 * Builds an hourly report from a content list. The report counter sets the ID, each time-span
 * record is parsed into a start time, end time, count and amount, and the total record sets the
 * total count and amount. Span parsing is guarded, so a malformed span is dropped without stopping
 * the loop. The counter and total reads are not guarded. A null list yields a report with an empty
 * hour list.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class HourlyReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.HourlyReport.HourlyReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pReportMode, int pI)
        {
            var mHourlyReport = new Combined.StandardJournal.Current.Receipt.Report.HourlyReport.HourlyReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI,
                Hours = new List<HourlyReportSpan>()
            };

            #region check header

            if (pHeaderContent.Value != null)
            {
                foreach (var record in pHeaderContent.Value)
                {
                    // Records must be non-null with a classification and content; a null here
                    // throws out of the method.
                    if (record.Classification.ContentType == P2ContentType.ReportCounter)
                    {
                        mHourlyReport.ReportID = record.Content.GetContentAsLong(0);
                    }
                    else if (record.Classification.ContentType ==
                             P2ContentType.HourlyReportTimeSpanMeasure)
                    {
                        // The span is filled piece by piece inside the try and added only after
                        // the whole try succeeds, so a half-parsed span is never kept.
                        var mHourlySpan = new HourlyReportSpan();
                        try
                        {
                            var mTimeString = record.Content.GetContentAsString(0);
                            // e.g.  6:00-7:00
                            string[] mSplitted;

                            // A dash is tried before a comma, so "6:00-7:00" and "6:00,7:00" both
                            // split into two parts. A string with neither separator is skipped
                            // without adding a span.
                            if (mTimeString.Contains("-"))
                            {
                                mSplitted = mTimeString.Split('-');
                            }
                            else if (mTimeString.Contains(","))
                            {
                                mSplitted = mTimeString.Split(',');
                            }
                            else
                            {
                                continue;
                            }
                            // Only the first two parts are used, and extra parts are ignored.
                            // Fewer than two parts makes the index throw, which the catch turns
                            // into a skipped record.
                            var mRaw0 = mSplitted[0];   // 6:00
                            var mRaw1 = mSplitted[1];
                            var mArray1 = mRaw0.Split(':');
                            // Both parts become TimeSpan(hours, minutes, 0); for example, "23:30"
                            // gives 23:30:00, and "24:00" gives a span of one day rather than
                            // failing. A missing minute part or non-digit text throws and skips
                            // the record.
                            var mHour1 = short.Parse(mArray1[0]);  // 6
                            var mMinute1 = short.Parse(mArray1[1]);  // 0
                            mHourlySpan.T1 = new TimeSpan(mHour1, mMinute1, 0);
                            var mArray2 = mRaw1.Split(':');
                            var mHour2 = short.Parse(mArray2[0]);   // 7
                            var mMinute2 = short.Parse(mArray2[1]);    // 0
                            mHourlySpan.T2 = new TimeSpan(mHour2, mMinute2, 0);
                            // Field 0 holds the time text, field 1 the count and field 2 the
                            // amount.
                            mHourlySpan.Count = record.Content.GetContentAsInt(1);
                            mHourlySpan.Amount = record.Content.GetContentAsDecimal(2);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        mHourlyReport.Hours.Add(mHourlySpan);
                    }
                    else if (record.Classification.ContentType ==
                             P2ContentType.HourlyReportTotalMeasure)
                    {
                        // The total uses the same field positions as a span, and a later total
                        // record overwrites an earlier one.
                        mHourlyReport.TotalAmount = record.Content.GetContentAsDecimal(2);
                        mHourlyReport.TotalCount = record.Content.GetContentAsInt(1);
                    }
                }
            }

            #endregion

            return mHourlyReport;
        }
    }
}
