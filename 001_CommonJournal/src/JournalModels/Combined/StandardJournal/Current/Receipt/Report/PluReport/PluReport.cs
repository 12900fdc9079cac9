/*
 * Collects per-PLU sales for reports. PluReportSinglePlu holds one item's count, amount and
 * price-level breakdown. The two list types merge incoming entries by PLU ID or by level number
 * instead of adding duplicates. PluReport, with its group, zone and named variants, holds the item
 * list plus stored totals. Merging adds counts and amounts into the first matching entry,
 * reversing negates them along with the nested levels, and SetTotalSumsFromElements folds the
 * items into the report totals that SalesDataExists reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport
{
    public class PluReportPriceLevelList : List<PluReportPriceLevel>
    {
        public void AddOrAggregate(PluReportPriceLevelList priceLevel)
        {
            foreach (PluReportPriceLevel level in priceLevel)
            {
                AddOrAggregate(level);
            }
        }

        /// <summary>
        /// Suppose this list holds level 1 with Amount 10 and Count 2. Merging a level 1 entry of
        /// (5, 1) turns it into (15, 3), while a level 2 entry is appended.
        /// </summary>
        private void AddOrAggregate(PluReportPriceLevel priceLevel)
        {
            PluReportPriceLevel agr = GetByLevelID(priceLevel.Level);
            if (agr == null)
            {
                // Stores the incoming object itself, not a copy, so later merges into this list
                // also change it for any other list that holds it.
                Add(priceLevel);
            }
            else
            {
                agr.AddValues(priceLevel);
            }
        }

        /// <summary>
        /// Returns the first entry with the given level, so if duplicates were added directly,
        /// merges reach only the first one. Returns null when none matches.
        /// </summary>
        public PluReportPriceLevel GetByLevelID(long pID)
        {
            foreach (PluReportPriceLevel item in this)
            {
                if (item.Level == pID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Negates the Amount and Count of each level and leaves the ratio values as they are.
        /// </summary>
        public void ReverseValues()
        {
            foreach (PluReportPriceLevel item in this)
            {
                item.Amount = item.Amount * (-1);
                item.Count = item.Count * (-1);
            }
        }
    }

    public class PluReportSinglePluList : List<PluReportSinglePlu>
    {
        /// <summary>
        /// Uses the same merge rule keyed by PluID. A new ID stores the given object itself; an
        /// existing one gets the new count, amount and price levels added in.
        /// </summary>
        public void AddOrAggregate(PluReportSinglePlu singlePlu)
        {
            PluReportSinglePlu backResult = this.GetByPluID(singlePlu.PluID);
            if (backResult == null)
            {
                this.Add(singlePlu);
                return;
            }
            backResult.AddValues(singlePlu);
        }

       

        public PluReportSinglePlu GetByPluID(long pID)
        {
            foreach (PluReportSinglePlu plu in this)
            {
                if (plu.PluID == pID)
                {
                    return plu;
                }
            }
            return null;
        }

        /// <summary>
        /// LINQ Sum over the entries, which gives 0 for an empty list.
        /// </summary>
        public decimal GetTotalCount()
        {
            return this.Sum((PluReportSinglePlu VARIABLE) => VARIABLE.Count);
        }

        public decimal GetTotalAmount()
        {
            return this.Sum((PluReportSinglePlu VARIABLE) => VARIABLE.Amount);
        }
    }

    /// <summary>
    /// Adds only a free-text name to the PLU report.
    /// </summary>
    public class ArtificialPluReport : PluReport
    {
        public string Name { get; set; }
    }

    public class PluGroupReport : PluReport
    {
    }

    public class PluReport : AReport
    {
        public PluReportSinglePluList SinglePlus { get; set; }
        public decimal SumCount { get; set; }
        public decimal SumAmount { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            if (this.SinglePlus != null)
            {
                foreach (PluReportSinglePlu singlePlu in this.SinglePlus)
                {
                    // A null entry contributes an empty string, leaving a blank line.
                    result = result + singlePlu?.ToString() + "\r\n";
                }
            }
            return result;
        }

        /// <summary>
        /// Reads only the stored sums, so it stays false until SumAmount or SumCount is set or
        /// SetTotalSumsFromElements has run.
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
        /// Adds onto the current sums instead of resetting them. With items of Amount 4 and 6, a
        /// first call from 0 gives SumAmount 10 and a second call gives 20. Null items and a null
        /// list are skipped.
        /// </summary>
        public void SetTotalSumsFromElements()
        {
            if (this.SinglePlus != null)
            {
                foreach (PluReportSinglePlu item in this.SinglePlus)
                {
                    if (item != null)
                    {
                        this.SumAmount += item.Amount;
                        this.SumCount += item.Count;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Level, Count, Amount and both ratios come from PriceLevel; this class adds only text output
    /// and summing.
    /// </summary>
    public class PluReportPriceLevel:PriceLevel
    {
        public override string ToString()
        {
            string res = base.Level.ToString()+"\n\r";
            res += "RatioAll: " + RatioAll.ToString() + " RatioPerPriceLevel: " + RatioPerPriceLevel.ToString()
                + " Counter: " + Count.ToString() + " Amount: " + Amount.ToString()+"\n\r";
            return res;
        }

        /// <summary>
        /// Sums only Amount and Count; the receiving entry keeps its own ratios.
        /// </summary>
        public void AddValues(PluReportPriceLevel priceLevel)
        {
            this.Amount += priceLevel.Amount;
            this.Count += priceLevel.Count;
        }
    }

    public class PluReportSinglePlu : AReport
    {
        public long PluID { get; set; }
        public string PluName { get; set; }
        public PluReportPriceLevelList PriceLevel { get; set; }
        public decimal Count { get; set; }
        public decimal Amount { get; set; }

        public override string ToString()
        {
            string result = PluName + " (" + PluID.ToString() + ")\r\n";
            if (this.PriceLevel != null)
            {
                foreach (PluReportPriceLevel priceLevel in this.PriceLevel)
                {
                    result = result + "  " + priceLevel?.ToString() + "\n\r";
                }
            }
            result = result + "Count: " + Count.ToString() + " Amount: " + Amount.ToString();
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
        /// Merges another record for the same item. Counts and amounts are added, and the other
        /// record's price levels are merged by level number into this one's list, which is created
        /// when first needed. The other record's PluID and name are not checked or copied.
        /// </summary>
        public void AddValues(PluReportSinglePlu singlePlu)
        {
            this.Count += singlePlu.Count;
            this.Amount += singlePlu.Amount;
            if (singlePlu.PriceLevel != null)
            {
                if (this.PriceLevel == null)
                {
                    this.PriceLevel = new PluReportPriceLevelList();
                }
                this.PriceLevel.AddOrAggregate(singlePlu.PriceLevel);
            }
        }

        /// <summary>
        /// Negates this item's totals and each of its price levels, turning Count 3 and Amount 12
        /// into -3 and -12.
        /// </summary>
        public void ReverseValues()
        {
            Count *= (-1);
            Amount *= (-1);
            if(PriceLevel != null)
            {
                PriceLevel.ReverseValues();
            }
        }
    }

    public class ZonePluReport : PluReport
    {
    }
}
