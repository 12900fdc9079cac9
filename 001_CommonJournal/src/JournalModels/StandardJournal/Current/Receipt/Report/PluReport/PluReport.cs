using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    /// <summary>
    /// Collection  von PluReportPriceLevels die zusammen einen PLU Report ausmachen
    /// </summary>
    public class PluReportPriceLevelList : List<PluReportPriceLevel>
    {
        /// <summary>
        /// Merges each row by price level, so levels that appear in both lists are summed instead
        /// of duplicated.
        /// </summary>
        public void AddOrAggregate(PluReportPriceLevelList priceLevel)
        {
            foreach (PluReportPriceLevel plurep in priceLevel)
            {
                AddOrAggregate(plurep);
            }
        }

        /// <summary>
        /// When no row matches, the incoming instance itself is stored, so the source list and this
        /// one then share it.
        /// </summary>
        private void AddOrAggregate(PluReportPriceLevel priceLevel)
        {
            PluReportPriceLevel pluReportPriceLevel= GetByLevelID(priceLevel.Level);
            if (pluReportPriceLevel == null) { Add(priceLevel); return; }
            pluReportPriceLevel.AddValues(priceLevel);
        }

        /// <summary>
        /// Linear search that returns the first row with the matching level, or null.
        /// </summary>
        public PluReportPriceLevel GetByLevelID(long pID)
        {
            foreach (var plu in this)
            {
                if (plu.Level == pID)
                    return plu;
            }
            return null;
        }

        /// <summary>
        /// Flips the sign of amount and count in place, so calling it twice restores the original
        /// values.
        /// </summary>
        public void ReverseValues()
        {
            foreach (PluReportPriceLevel pluReportPriceLevel in this)
            {
                pluReportPriceLevel.Amount *= -1;
                pluReportPriceLevel.Count *= -1;
            }
        }
    }

    /// <summary>
    /// Liste aus SinglePluReport objekten. Diese beinhalten mehrere PluReportSinglePlu objekte die für sich
    /// PLUs darstellen. Man kann PluReportPriceLevels hinzufügen, die entsprechend den Reihen im Report entsprechen,
    /// intern wird dann berechnet, wenn es schon PluReports mit dem gleichen Pluwert gibt diese aggregiert anstatt 
    /// doppelt hinzugefügt.
    /// </summary>
    public class PluReportSinglePluList : List<PluReportSinglePlu>
    {
        /// <summary>
        /// Matches on PluID; a new PLU is stored by reference, and an existing one absorbs the
        /// values.
        /// </summary>
        public void AddOrAggregate(PluReportSinglePlu singlePlu)
        {
            PluReportSinglePlu pluReportSinglePlu = GetByPluID(singlePlu.PluID);
            if (pluReportSinglePlu == null) { Add(singlePlu); return; }
            pluReportSinglePlu.AddValues(singlePlu);
        }

        public PluReportSinglePlu GetByPluID(long pID)
        {
            foreach (var plu in this)
            {
                if (plu.PluID == pID)
                    return plu;
            }
            return null;
        }

        /// <summary>
        /// The sum is 0 for an empty list.
        /// </summary>
        public decimal GetTotalCount()
        {
            return this.Sum(VARIABLE => VARIABLE.Count);
        }

        public decimal GetTotalAmount()
        {
            return this.Sum(VARIABLE => VARIABLE.Amount);
        }
    }
}
