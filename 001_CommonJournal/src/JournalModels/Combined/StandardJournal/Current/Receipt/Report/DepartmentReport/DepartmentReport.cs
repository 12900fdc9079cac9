/*
 * Report over departments in which Items holds one entry per department, while SumCount and
 * SumAmount are totals set separately. SalesDataExists reads the stored totals, whereas the
 * GetTotal methods recompute from Items, so the two agree only if callers keep them in step.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    public class DepartmentReport : AReport
    {
        public SingleDepartmentReportList Items { get; set; }

        public decimal SumCount { get; set; }
        public decimal SumAmount { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            if (Items != null)
            {
                foreach (SingleDepartmentReport singleDepartmentItem in Items)
                {
                    // Each item follows the base text and ends with a line feed then a carriage
                    // return; the item's own text already spans two lines.
                    result += singleDepartmentItem + "\n\r";
                }
            }

            return result;
        }


        /// <summary>
        /// True when either stored total is non-zero; for example, SumCount 0 and SumAmount 3.20
        /// gives true.
        /// </summary>
        public override Boolean SalesDataExists()
        {
            return SumCount != decimal.Zero || SumAmount != decimal.Zero;
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sums Count over Items and skips null entries, returning 0 when Items is null; for
        /// example, counts 2, null and 5 give 7.
        /// </summary>
        public decimal GetTotalCountFromItems()
        {
            decimal result = 0;
            if (Items != null)
            {
                foreach (SingleDepartmentReport singleDepartment in Items)
                {
                    if (singleDepartment != null)
                    {
                        result += singleDepartment.Count;
                    }
                }
            }

            return result;
        }

        public decimal GetTotalAmountFromItems()
        {
            decimal result = 0;
            if (Items != null)
            {
                foreach (SingleDepartmentReport singleDepartment in Items)
                {
                    if (singleDepartment != null)
                    {
                        result += singleDepartment.Amount;
                    }
                }
            }

            return result;
        }
    }
}
