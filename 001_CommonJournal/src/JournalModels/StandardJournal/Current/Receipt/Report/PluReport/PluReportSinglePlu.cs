using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu;
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    /// <summary>
    /// One PLU in a PLU report, with optional price level breakdown.
    /// </summary>
    public class PluReportSinglePlu : AReport
    {
        /// <summary>
        /// The PluID or plu number.
        /// </summary>
        public long PluID { get; set; }

        /// <summary>
        /// The name of the PLU
        /// </summary>
        public string PluName { get; set; }
        /// <summary>
        /// Information about the price levels (Preisebenen) in which the PLU was sold. If not provided, no detailed information about price level distribution are available.
        /// </summary>
        public PluReportPriceLevelList PriceLevel { get; set; }
        /// <summary>
        /// The number of sold PLUs.
        /// </summary>
        public decimal Count { get; set; }
        /// <summary>
        /// The amount for all sold PLUs.
        /// </summary>
        public decimal Amount { get; set; }


        public override string ToString()
        {
            string result = PluName + " (" + PluID + ")\r\n";
            if(PriceLevel != null)
                foreach (PluReportPriceLevel pricelevel in PriceLevel)
                {
                    result += "  " + pricelevel + "\n\r";
                }
            result += "Count: " + Count + " Amount: " + Amount;
            return result;

        }

        public override bool SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Price levels of the other PLU are aggregated into this PLU's price levels; a list is
        /// created when this PLU has none yet.
        /// </summary>
        public void AddValues(PluReportSinglePlu singlePlu)
        {
            Count += singlePlu.Count;
            Amount += singlePlu.Amount;

            if (singlePlu.PriceLevel != null)
            {
                if (PriceLevel == null)
                    PriceLevel = new PluReportPriceLevelList();
                PriceLevel.AddOrAggregate(singlePlu.PriceLevel);
            }

        }

        /// <summary>
        /// Negates count, amount and every price level, e.g. Count 3 and Amount 7.50 become -3 and
        /// -7.50.
        /// </summary>
        public void ReverseValues()
        {
            Count *= -1;
            Amount *= -1;
            if(PriceLevel != null)
                PriceLevel.ReverseValues();
        }
    }
}
