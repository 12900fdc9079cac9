/*
 * Describes per-PLU sales broken down by price level. PriceLevel holds one level's count, amount
 * and ratios, UrgentPluDTO holds a PLU's totals and levels, and UrgentPluReport lists the PLUs.
 * GetExpectedCurrencies throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu
{
    public class PriceLevel
    {
        public int Level { get; set; }
        public decimal RatioPerPriceLevel { get; set; }
        public double RatioAll { get; set; }
        public decimal Count { get; set; }
        public decimal Amount { get; set; }

    }

    public class UrgentPluDTO
    {

        public long PluID { get; set; }
        public string PluName { get; set; }
        public List<PriceLevel> Level { get; set; }
        public double Count { get; set; }
        public double Amount { get; set; }


    }

    public class UrgentPluReport : AReport
    {
        public List<UrgentPluDTO> Plus { get; set; }

        public override bool SalesDataExists()
        {
            // A null list, null entries and PLUs whose totals are all zero give false.
            if (Plus != null)
            {
                foreach (var lPlu in Plus)
                {
                    if (lPlu != null)
                    {
                        // Only the PLU totals are checked; values inside Level are never read.
                        if (lPlu.Amount != 0 || lPlu.Count != 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }
}
