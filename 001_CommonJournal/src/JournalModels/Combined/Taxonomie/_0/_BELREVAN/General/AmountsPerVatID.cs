/*
 * A list of VAT amounts keyed by VAT ID. The copy constructor and AddOrAggregate both copy
 * incoming entries, so source lists are never changed. AddOrAggregate merges an incoming entry
 * into one already present with the same ID.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General
{
    [Serializable]
    public class AmountsPerVatID : List<VatAmount>
    {
        /// <summary>
        /// A null source gives an empty list. A null entry in the source becomes a zeroed entry
        /// with ID 0, because VatAmount's copy constructor returns early on null.
        /// </summary>
        public AmountsPerVatID(AmountsPerVatID pAmountPerVatID)
        {
            if (pAmountPerVatID != null)
            {
                foreach (var lVatAmount in pAmountPerVatID)
                {
                    Add(new VatAmount(lVatAmount) );
                }
            }
        }
        public AmountsPerVatID()
        {
        }


        /// <summary>
        /// Entries are joined with no separator, and null entries are skipped.
        /// </summary>
        public override string ToString()
        {
            string lAsString = "";

            foreach (var lVatAmount in this)
            {
                if (lVatAmount != null)
                {
                    lAsString += lVatAmount.ToString();
                }
            }

            return lAsString;
        }

        public decimal GetFullAmount()
        {
            decimal lFullAmount = 0.0M;
            foreach (var lVatAmount in this)
            {
                if (lVatAmount != null)
                {
                    lFullAmount += lVatAmount.incl_vat;
                }
            }

            return lFullAmount;
        }

        public void AddOrAggregate(AmountsPerVatID pAmountPerVatID)
        {
            if (pAmountPerVatID != null)
            {
                foreach (var lVatAmount in pAmountPerVatID)
                {
                    if (lVatAmount != null)
                    {
                        // Example: an existing ID 1 with incl_vat 11.9 plus an incoming ID 1 with
                        // 5.95 gives 17.85. Each sum is rounded to 5 places by the VatAmount
                        // setters.
                        VatAmount lExisting = GetVatByID(lVatAmount.id);
                        if (lExisting == null)
                        {
                            lExisting = new VatAmount(lVatAmount);
                            Add(lExisting);
                            continue;
                        }

                        lExisting.excl_vat += lVatAmount.excl_vat;
                        lExisting.incl_vat += lVatAmount.incl_vat;
                        lExisting.vat += lVatAmount.vat;
                    }
                }
            }
        }

        private VatAmount GetVatByID(long pID)
        {
            foreach (var VatAmount in this)
            {
                if (VatAmount != null)
                {
                    if (VatAmount.id == pID)
                    {
                        return VatAmount;
                    }
                }
            }

            return null;
        }
    }
}
