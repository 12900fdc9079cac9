/*
 * Builds a day report by turning every per-day turnover record in the content list into one day
 * measure, kept in list order. All other record types are ignored, and no report ID is set.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport;
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public class DayReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.DayReport.DayReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pReportMode, int pI)
        {
            var mDayReport = new Combined.StandardJournal.Current.Receipt.Report.DayReport.DayReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI,
                Measures = new List<DayReportMeasure>()
            };

            #region check header

            // The content list is iterated without a null check, so a pair with a null list
            // throws. A record with a null classification fails the null-conditional comparison
            // and is skipped.
            foreach (var record in pHeaderContent.Value)
            {
                if (record.Classification?.ContentType == P2ContentType.TurnoverDayMeasure)
                {
                    // Each matching record yields its own measure, so two records with the same
                    // day caption produce two entries rather than one merged entry.
                    var dayMeasure = new DayReportMeasure
                    {
                        DayCaption = record.Content.GetContentAsString(0), // e.g. "Mo.."
                        Counter = record.Content.GetContentAsLong(1),      // number of receipt per day
                        Value = record.Content.GetContentAsDecimal(2)      // which turnover per day appeared
                    };
                    mDayReport.Measures.Add(dayMeasure);
                }
            }
            #endregion

            return mDayReport;
        }
    }
}
