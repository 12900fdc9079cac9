/*
 * Report for one clerk whose figures live in its measure list. It prints the report name before
 * the base text with the measure lines. It has sales data only when measures exist, and it takes
 * its expected currencies from the measures.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Article;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Set;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Denomination;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO
{
    public class SingleClerkReport : AReportWithMeasures
    {
        public Clerk Clerk { get; set; }

        public override string ToString()
        {
            // The report name comes first, then the base text with the measure lines.
            var ret = Name + "\r\n";
            ret += base.ToString();
            return ret;
        }

        public override bool SalesDataExists()
        {
            return MeasuresExists();
        }

        /// <summary>
        /// Returns null rather than an empty list when Measures is missing. AllClerkReport skips
        /// such clerks before calling this.
        /// </summary>
        public override CountableCurrencyList GetExpectedCurrencies()
        {
            if (Measures != null)
            {
                return Measures.GetCountableCurrencies();
            }
            return null;
        }
    }

    /// <summary>
    /// Types with no members of their own, told apart from their bases only by type.
    /// </summary>
    public class SingleClerkReportClerk120 : SingleClerkReport { }

    public class ZoneAllClerkReport : AllClerkReport
    {

    }
}
