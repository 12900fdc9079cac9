/*
 * Collects one setting per filter kind. Every property except DateFilter is an AFilterDTO with its
 * own IsActive flag; DateFilter is a TimeRange, which MonthList.GetAsTimeRange can build. All
 * properties start null.
 */
using Common_Journal . General;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter . ByHourFilter;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class JournalFilterSettingsDTO
    {
        public ReceiptTypeFilter ReceiptTypeFilter
        {
            get;
            set;
        }
        public ReceiptNumberFilterDTO ReceiptNumberFilter
        {
            get;
            set;
        }
        public TimeRange DateFilter
        {
            get;
            set;
        }
        public ClerkFilterDTO ClerkFilter
        {
            get;
            set;
        }
        public WeekdayFilterDTO WeekdayFilter
        {
            get;
            set;
        }
        public HourFilterDTO ByHourFilter
        {
            get;
            set;
        }
    }
}
