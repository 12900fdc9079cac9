using System;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    /// <summary>
    /// Sales per PLU with totals for count and amount.
    /// </summary>
    public class PluReport : AReport
    {
        /// <summary>
        /// Plus
        /// </summary>
        public PluReportSinglePluList SinglePlus { get; set; }
        /// <summary>
        /// The sum of all plu counts
        /// </summary>
        public decimal SumCount { get; set; }
        /// <summary>
        /// The sum of all sold amounts
        /// </summary>
        public decimal SumAmount { get; set; }
        public override string ToString()
        {
            string result = base.ToString();
            if(SinglePlus != null)
                foreach (PluReportSinglePlu plu in SinglePlus)
                {
                    result += plu + "\r\n";
                }
            return result;
        }

        /// <summary>
        /// Uses only the stored totals, so after loading elements call SetTotalSumsFromElements
        /// first or this returns false.
        /// </summary>
        public override bool SalesDataExists()
        {
            return SumAmount != 0 || SumCount != 0;
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Necessary for reports spanning over several data blocks. The first block has to compare every single plu with the previous blocks one, because a block can also end in the middle of a plu.
        /// In this case the plu counter and amount are are necessary from here.
        /// </summary>
        public void SetTotalSumsFromElements()
        {
            // Adds onto the current totals instead of resetting them, so calling twice doubles the
            // sums.
            if(SinglePlus != null)
                foreach (PluReportSinglePlu singlePlu in SinglePlus)
                {
                    if (singlePlu != null)
                    {
                        SumAmount += singlePlu.Amount;
                        SumCount += singlePlu.Count;
                    }
                }
        }

       
    }

}
