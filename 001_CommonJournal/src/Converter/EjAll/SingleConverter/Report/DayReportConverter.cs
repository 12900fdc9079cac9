/*
 * Collects the per-day turnover measures under a report header into a DayReport tagged with the
 * given report mode and interval.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DayReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public class DayReportConverter
        {
        public static DayReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pReportMode, int pI)
            {
            var result = new DayReport{ReportMode = pReportMode, ReportInterval = pI, Measures = new List<DayReportMeasure>()};

            foreach (var content in pHeaderContent.Value)
                {
                // Records themselves must be non-null, but a record with no classification is
                // skipped. Only TurnoverDayMeasure records are read.
                var classi = content.Classification;
                if (classi != null && classi.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.TurnoverDayMeasure)
                    {
                    // Field 0 is the day caption, field 1 the counter and field 2 the value.
                    // Measures keep the order of the records.
                    var x = new DayReportMeasure{DayCaption = content.Content.GetContentAsString(0), Counter = content.Content.GetContentAsLong(1), Value = content.Content.GetContentAsDecimal(2)};
                    result.Measures.Add(x);
                    }
                }
            return result;
            }
        }
    }
