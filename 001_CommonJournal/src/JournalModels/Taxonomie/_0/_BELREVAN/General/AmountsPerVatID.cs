/*
 * List of per-VAT-id amounts that can be deep-copied, totalled over amounts including VAT, and
 * merged by VAT id. Merging sums the amount excluding VAT, the amount including VAT and the VAT
 * itself for entries sharing an id, and appends a copy of any new id.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General
{
    [Serializable]
    public class AmountsPerVatID:List<VatAmount>
    {
        /// <summary>
        /// Builds a new VatAmount from each entry, so the copy and the source share no entries;
        /// null source entries are still passed to VatAmount's constructor.
        /// </summary>
        public AmountsPerVatID(AmountsPerVatID pAmountPerVatID)
        {
            if (pAmountPerVatID != null)
            {
                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (var lAmountPerTax in pAmountPerVatID)
                {
                    Add(new VatAmount(lAmountPerTax));
                }
            }
        }

        public AmountsPerVatID() { }

        /// <summary>
        /// Concatenates each entry's text with no separator between them.
        /// </summary>
        public override string ToString()
        {
            var lResult = "";

            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lVatAmount in this)
            {
                if (lVatAmount != null)
                {
                    lResult += lVatAmount.ToString();
                }
            }

            return lResult;
        }

        /// <summary>
        /// Adds up the amounts including VAT only; null entries count as 0.
        /// </summary>
        public decimal GetFullAmount()
        {
            var lResult = 0.0m;
            
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lVat in this)
            {
                if (lVat != null)
                {
                    lResult += lVat.incl_vat;
                }
            }

            return lResult;
        }

        /// <summary>
        /// Example: an existing id 1 with 119.00 including VAT, merged with id 1 at 11.90, becomes
        /// 130.90, while an incoming id 2 is appended as a copy.
        /// </summary>
        public void AddOrAggregate(AmountsPerVatID pAmountPerVatID)
        {
            if (pAmountPerVatID != null)
            {
                foreach (var lVat in pAmountPerVatID)
                {
                    if (lVat != null)
                    {
                        var ltTaxByID = GetVatByID(lVat.id);
                        if (ltTaxByID == null)
                        {
                            ltTaxByID = new VatAmount(lVat);
                            Add(ltTaxByID);
                        }
                        else
                        {
                            ltTaxByID.excl_vat += lVat.excl_vat;
                            ltTaxByID.incl_vat += lVat.incl_vat;
                            ltTaxByID.vat += lVat.vat;
                        }
                    }
                }
            }
        }

        private VatAmount GetVatByID(long pID)
        {
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lVat in this)
            {
                if (lVat != null && lVat.id == pID)
                {
                    return lVat;
                }
            }
            return null;
        }
    }
}
