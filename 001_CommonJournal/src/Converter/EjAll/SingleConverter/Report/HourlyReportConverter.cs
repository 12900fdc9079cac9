/*
 * Builds an hourly report from a report header's sub-records. The counter sets the report ID, each
 * time-span measure becomes one HourlyReportSpan with start, end, count and amount, and the total
 * measure sets the report totals. Span records whose time text cannot be split or parsed are
 * dropped.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class HourlyReportConverter
        {
        public static HourlyReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pReportMode, int pI)
            {
            var result = new HourlyReport
                {
                ReportMode = pReportMode,
                ReportInterval = pI,
                Hours = new List<HourlyReportSpan>()
                };

            if (pHeaderContent.Value != null)
                {
                foreach (var record in pHeaderContent.Value)
                    {
                    // Records and their classifications must be non-null. This check sits outside
                    // the try, so a null throws out of Convert.
                    if (record.Classification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.ReportCounter)
                        {
                        // The report ID comes from field 1 here.
                        result.ReportID = record.Content.GetContentAsLong(1);
                        }
                    else if (record.Classification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.HourlyReportTimeSpanMeasure)
                        {
                        var x = new HourlyReportSpan();
                        try
                            {
                            //some SPLIT versions
                            var helper = record.Content.GetContentAsString(0);
                            string[] splitter;
                            // The time range in field 0 may use a dash or a comma, and the dash is
                            // checked first. For example, "08:00-09:00" splits into "08:00" and
                            // "09:00".
                            if (helper.Contains("-"))
                                {
                                splitter = helper.Split('-');
                                }
                            else if (helper.Contains(","))
                                {
                                splitter = helper.Split(',');
                                }
                            else
                                {
                                // Text with neither separator skips the record, because continue
                                // inside the try moves on to the next record without adding a
                                // span.
                                continue;
                                }
                            var t0 = splitter[0];
                            var t1 = splitter[1];

                            // Each part must be "hours:minutes", so "08:00" gives T1 = 8 h 0 min.
                            // A missing part or non-numeric text throws and is caught below.
                            var t0Split = t0.Split(':');
                            var t0H = short.Parse(t0Split[0]);
                            var t0M = short.Parse(t0Split[1]);
                            x.T1 = new TimeSpan(t0H, t0M, 0);

                            var t1Split = t1.Split(':');
                            var t1H = short.Parse(t1Split[0]);
                            var t1M = short.Parse(t1Split[1]);
                            x.T2 = new TimeSpan(t1H, t1M, 0);

                            // Count and amount are also read inside the try, so one bad field
                            // drops the whole span.
                            x.Count = record.Content.GetContentAsInt(1);
                            x.Amount = record.Content.GetContentAsDecimal(2);
                            }
                        catch (Exception)
                            {
                            // Any parse failure discards the half-filled span instead of adding
                            // it.
                            continue;
                            }
                        result.Hours.Add(x);
                        }
                    else if (record.Classification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.HourlyReportTotalMeasure)
                        {
                        // The total record uses field 2 for the amount and field 1 for the count.
                        result.TotalAmount = record.Content.GetContentAsDecimal(2);
                        result.TotalCount = record.Content.GetContentAsInt(1);
                        }
                    }
                }
            return result;
            }
        }
    }
