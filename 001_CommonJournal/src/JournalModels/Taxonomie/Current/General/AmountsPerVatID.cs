/*
 * List of VAT amounts keyed by VAT id. It can copy another list deeply, merge one in by id, total
 * the gross amounts and render the entries as text. Every stored value passes through the
 * five-decimal rounding in VatAmount's setters.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.General
{
    [Serializable]
    public class AmountsPerVatID : List<VatAmount>
    {

        /// <summary>
        /// Each entry is copied through new VatAmount, so edits to this list never reach the
        /// source. A null source entry becomes an all-zero entry with id 0.
        /// </summary>
        public AmountsPerVatID(AmountsPerVatID pAmountPerVatID)
        {
            if (pAmountPerVatID != null)
            {
                foreach (var amountPervat in pAmountPerVatID)
                {
                    this.Add(new VatAmount(amountPervat));
                }
            }
        }

        public AmountsPerVatID()
        {
     
        }

        /// <summary>
        /// Concatenates the entries with no separator and skips nulls. An empty list yields an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            string returnVal = $"";
            foreach (var vatAmount in this)
            {
                if (vatAmount != null)
                {
                    returnVal += vatAmount.ToString();
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Sums incl_vat only. For example, entries with 119 and 107 give 226.
        /// </summary>
        public decimal GetFullAmount()
        {
            decimal returnVal = 0;
            foreach (var vatAmount in this)
            {
                if (vatAmount != null)
                {
                    returnVal += vatAmount.incl_vat;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// For each id, the first occurrence is added as a copy. Later occurrences add excl_vat,
        /// incl_vat and vat into it, each re-rounded by the setters. For example, merging id 1 with
        /// incl 119 into an existing id 1 with incl 11.9 gives 130.9.
        /// </summary>
        public void AddOrAggregate(AmountsPerVatID pAmountPerVatID)
        {
           
            if (pAmountPerVatID != null)
            {
                foreach (var amount in pAmountPerVatID)
                {
                    if (amount != null)
                    {
                        var existingVatVal = this.GetVatByID(amount.id);
                        if (existingVatVal == null)
                        {
                            existingVatVal = new VatAmount(amount);
                            this.Add(existingVatVal);
                        }
                        else
                        {
                            existingVatVal.excl_vat += amount.excl_vat;
                            existingVatVal.incl_vat += amount.incl_vat;
                            existingVatVal.vat += amount.vat;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First non-null entry with this id, or null when none matches.
        /// </summary>
        private VatAmount GetVatByID(long pID)
        {
            foreach (var vatAmount in this)
            {
                if (vatAmount != null && vatAmount.id == pID)
                {
                    return vatAmount;
                }
            }
            return null;
        }
    }
}
