/*
 * One entry of a day report: a caption, a decimal value and a counter.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport
{
    public class DayReportMeasure
    {
        public string DayCaption { get; set; }

        public decimal Value { get; set; }

        public long Counter { get; set; }
    }
}
