/*
 * Collects one SingleClerkReport per clerk and derives report-wide values from them. Turnover is
 * the sum of each clerk's GrossMeasure value, and SalesDataExists is true whenever that sum is
 * nonzero. Expected currencies are gathered by appending each clerk's list with AddRange. Null
 * clerk entries and clerks without measures are skipped throughout.
 */
using System.Diagnostics.Contracts;
using System.Diagnostics.PerformanceData;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Denomination;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO
{
    public class AllClerkReport : AReport
    {
        public List<SingleClerkReport> Clerks { get; set; }

        public override string ToString()
        {
            var ret = base.ToString();
            if (Clerks != null)
            {
                foreach (var clerk in Clerks)
                {
                    ret += clerk + "\n\r";
                }
            }
            else
            {
                // A null list prints the text no clerks after the base text, while an empty list
                // adds nothing.
                ret += "no clerks";
            }
            return ret;
        }

        public override bool SalesDataExists()
        {
            // Turnover that nets to 0, such as +50 and -50, counts as no sales data.
            return GetTotalTurnover() != 0M;
        }

        /// <summary>
        /// Joins every clerk's currencies into one new list. Clerks with no measures are skipped, as
        /// they give null.
        /// </summary>
        public override CountableCurrencyList GetExpectedCurrencies()
        {
            var currencies = new CountableCurrencyList();

            if (Clerks != null)
            {
                foreach (var clerk in Clerks)
                {
                    if (clerk != null && clerk.Measures != null)
                    {
                        currencies.AddRange(clerk.GetExpectedCurrencies());
                    }
                }
            }
            return currencies;
        }

        public decimal GetTotalTurnover()
        {
            var total = 0M;
            if (Clerks != null)
            {
                foreach (var clerk in Clerks)
                {
                    if (clerk != null && clerk.Measures != null)
                    {
                        // Each clerk contributes the GrossMeasure value returned by
                        // MeasureList.GetMeasureValueByType.
                        total += clerk.Measures.GetMeasureValueByType(typeof(GrossMeasure));
                    }
                }
            }

            return total;
        }
    }
}
