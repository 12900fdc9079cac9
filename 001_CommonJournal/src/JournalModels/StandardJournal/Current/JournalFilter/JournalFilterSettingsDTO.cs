/*
 * Groups the separate filter settings by receipt type, receipt number range, date, clerk, weekday
 * and hour. Each property starts null until assigned, and none is created here.
 */
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.ByHourFilter;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;

namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class JournalFilterSettingsDTO
    {
        public ReceiptTypeFilter ReceiptTypeFilter { get; set; }
        public ReceiptNumberFilterDTO ReceiptNumberFilter { get; set; }

        public DateFilterDTO DateFilter { get; set; }

        public ClerkFilterDTO ClerkFilter { get; set; }

        public WeekdayFilterDTO WeekdayFilter { get; set; }

        public HourFilterDTO ByHourFilter { get; set; }
    }
}
