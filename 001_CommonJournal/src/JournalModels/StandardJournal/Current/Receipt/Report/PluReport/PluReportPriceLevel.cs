/*
 * Price level of a PLU report that can print itself and add another level's values to its own.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    public class PluReportPriceLevel : PriceLevel
    {
        public override string ToString()
        {
            string result = Level + "\n\r";
            result += "RatioAll: " + RatioAll + " RatioPerPriceLevel: " + RatioPerPriceLevel +" Counter: " + Count + " Amount: " + Amount + "\n\r";
            return result;
        }

        /// <summary>
        /// Adds only Count and Amount, so 2/5.00 plus 1/2.50 gives 3/7.50. Level and both ratios
        /// stay unchanged, and a null argument throws NullReferenceException.
        /// </summary>
        public void AddValues(PluReportPriceLevel priceLevel)
        {
            Amount += priceLevel.Amount;
            Count += priceLevel.Count;
        }
    }
}
