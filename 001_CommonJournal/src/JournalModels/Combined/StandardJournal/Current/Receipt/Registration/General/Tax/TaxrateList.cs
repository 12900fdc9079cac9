/*
 * Keeps the tax rates of one receipt and a take-out flag, and merges incoming rates into existing
 * entries by one of three keys: tax ID, rate value or tax classification. The by-ID and by-rate
 * paths add net, gross and tax amounts and store a clone when nothing matches; the by-class path
 * adds only a gross amount. The list also sums, negates, resolves and rounds its rates as a whole.
 * A lookup by ID compacts duplicate IDs as a side effect.
 */
using System;
using System.Collections.Generic;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax
{
    /// <summary>
    /// Data model for a list of taxrates in a receipt. Usually more than one taxrates are present.
    /// </summary>
    [Serializable]
    public class TaxrateList : List<RegistrationReceiptTaxRate>
    {
        /// <summary>
        /// Deep copy: each rate is cloned. A null entry becomes an empty rate with default values,
        /// because the RegistrationReceiptTaxRate copy constructor returns early on null. A null
        /// source list yields an empty list with IsTakeOutReceipt false.
        /// </summary>
        public TaxrateList(TaxrateList pRates)
        {
            if (pRates == null)
            {
                return;
            }

            IsTakeOutReceipt = pRates.IsTakeOutReceipt;

            foreach (RegistrationReceiptTaxRate rate in pRates)
            {
                RegistrationReceiptTaxRate copy = new RegistrationReceiptTaxRate(rate);
                this.Add(copy);
            }
        }

        public TaxrateList()
        {
        }

        public bool IsTakeOutReceipt { get; set; }

        /// <summary>
        /// Null entries are skipped, and an empty list sums to 0.
        /// </summary>
        public decimal GetTotalGrossAmount()
        {
            decimal totalGross = 0;

            foreach (RegistrationReceiptTaxRate taxRate in this)
            {
                if (taxRate != null)
                {
                    totalGross += taxRate.GrossAmount;
                }
            }

            return totalGross;
        }

        /// <summary>
        /// Every rate with the same TaxID after the first is added into that first rate. This
        /// changes the first rate inside the list and removes the others from the list, so each
        /// amount appears only once in the list.
        /// </summary>
        public RegistrationReceiptTaxRate GetRateByID(int pTaxID)
        {
            // Example: entries ID 3 gross 10, ID 5 gross 4 and ID 3 gross 5 leave ID 3 with gross
            // 15 and remove the second ID 3 entry.
            RegistrationReceiptTaxRate toReturn = null;

            foreach (RegistrationReceiptTaxRate rate in this)
            {
                if (rate != null && rate.TaxID == pTaxID)
                {
                    if (toReturn == null)
                    {
                        toReturn = rate;
                    }
                    else
                    {
                        toReturn.AddFromOther(rate);
                    }
                }
            }

            if (toReturn != null)
            {
                // Removal runs after the loop, because changing a List while foreach enumerates it
                // throws InvalidOperationException. ReferenceEquals keeps the surviving entry in
                // the list.
                this.RemoveAll(r => r != null && !ReferenceEquals(r, toReturn) && r.TaxID == pTaxID);
            }

            return toReturn;
        }

        /// <summary>
        /// Checks whether any of the contained tax rates has a value set
        /// </summary>
        /// <returns></returns>
        public bool AnyValuesSet()
        {
            // Stops at the first rate with a non-zero net, gross or tax amount; an empty list
            // gives false.
            foreach (RegistrationReceiptTaxRate taxRate in this)
            {
                if (taxRate.AnyValuesSet())
                {
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            string retVal = "";

            foreach (RegistrationReceiptTaxRate rate in this)
            {
                retVal += rate + "\r\n";
            }

            if (IsTakeOutReceipt)
            {
                retVal += "T A K E O U T\r\n";
            }


            return retVal;
        }

        /// <summary>
        /// Only GrossAmount is added to the first entry of that classification. A new entry gets
        /// just the classification and the gross amount, with Rate and TaxID at 0, so TryResolve
        /// would later presume its rate.
        /// </summary>
        public void AddOrAggregateByTaxClass(decimal pGrossAmount, TaxClassification pTaxClassification)
        {
            RegistrationReceiptTaxRate matchingRate = GetRateByClassification(pTaxClassification);

            if (matchingRate != null)
            {
                matchingRate.GrossAmount += pGrossAmount;
            }
            else
            {
                RegistrationReceiptTaxRate another = new RegistrationReceiptTaxRate();
                another.TaxrateClassification = pTaxClassification;
                another.GrossAmount = pGrossAmount;
                this.Add(another);
            }
        }

        /// <summary>
        /// Wraps the amount as the gross of a temporary rate. The overload stores a clone when
        /// nothing matches, so the temporary object itself is never kept.
        /// </summary>
        public void AddOrAggregateByTaxID(decimal pAmount, int pTaxID)
        {
            RegistrationReceiptTaxRate rate = new RegistrationReceiptTaxRate();
            rate.GrossAmount = pAmount;
            rate.TaxID = pTaxID;
            this.AddOrAggregateByTaxID(rate);
        }

        public void AddOrAggregateByTaxrate(RegistrationReceiptTaxRate pRate)
        {
            if (pRate == null)
            {
                return;
            }

            // Rates match by decimal value, so 19 and 19.00 reach the same entry. Entries without
            // a rate share Rate 0 and merge together.
            RegistrationReceiptTaxRate matchingRate = this.GetRateByRate(pRate.Rate);

            if (matchingRate == null)
            {
                RegistrationReceiptTaxRate copy = new RegistrationReceiptTaxRate(pRate);
                Add(copy);
            }
            else
            {
                matchingRate.AddFromOther(pRate);
            }
        }

        /// <summary>
        /// The new rate has only Rate and the gross amount set; TaxID stays 0 in a stored clone.
        /// </summary>
        public void AddOrAggregateByTaxrate(decimal pGrossAmount, decimal pRate)
        {
            RegistrationReceiptTaxRate rate = new RegistrationReceiptTaxRate();
            rate.Rate = pRate;
            rate.GrossAmount = pGrossAmount;
            this.AddOrAggregateByTaxrate(rate);
        }

        /// <summary>
        /// A null list is ignored, and entries are merged in their order.
        /// </summary>
        public void AddOrAggregateByTaxrate(TaxrateList pTaxes)
        {
            if (pTaxes != null)
            {
                foreach (RegistrationReceiptTaxRate rate in pTaxes)
                {
                    this.AddOrAggregateByTaxrate(rate);
                }
            }
        }

        public void AddOrAggregateByTaxID(TaxrateList pTaxRate)
        {
            if (pTaxRate != null)
            {
                foreach (RegistrationReceiptTaxRate rate in pTaxRate)
                {
                    this.AddOrAggregateByTaxID(rate);
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose classification equals the given one, or null.
        /// </summary>
        private RegistrationReceiptTaxRate GetRateByClassification(TaxClassification pTaxClassification)
        {
            foreach (RegistrationReceiptTaxRate taxrate in this)
            {
                if (taxrate.TaxrateClassification == pTaxClassification)
                {
                    return taxrate;
                }
            }

            return null;
        }

        /// <summary>
        /// Like the by-rate variant, a rate without a match is added as a clone, so the caller's
        /// object never becomes part of this list.
        /// </summary>
        public void AddOrAggregateByTaxID(RegistrationReceiptTaxRate pTaxRate)
        {
            if (pTaxRate == null)
            {
                return;
            }

            // GetRateByID first collapses any duplicate entries for this ID, so the amounts are
            // added to a single entry.
            RegistrationReceiptTaxRate matchingRate = this.GetRateByID(pTaxRate.TaxID);

            if (matchingRate != null)
            {
                matchingRate.GrossAmount += pTaxRate.GrossAmount;
                matchingRate.NetAmount += pTaxRate.NetAmount;
                matchingRate.TaxAmount += pTaxRate.TaxAmount;
            }
            else
            {
                // A clone is stored, so later aggregations leave the caller's rate untouched.
                this.Add(new RegistrationReceiptTaxRate(pTaxRate));
            }
        }

        /// <summary>
        /// Negates net, gross and tax of each non-null rate.
        /// </summary>
        public void ReverseValues()
        {
            foreach (RegistrationReceiptTaxRate taxRate in this)
            {
                if (taxRate != null)
                {
                    taxRate.ReverseValues();
                }
            }
        }

        /// <summary>
        /// Each rate completes itself. For example, gross 119 at rate 19 gives net 119 / 1.19 = 100
        /// and tax 19; a zero rate is first presumed from the amounts.
        /// </summary>
        public void ResolveTaxes()
        {
            foreach (RegistrationReceiptTaxRate taxRate in this)
            {
                taxRate?.TryResolve();
            }
        }

        /// <summary>
        /// Returns the first entry with exactly this rate. Unlike GetRateByID, further entries with
        /// the same rate are neither merged nor removed.
        /// </summary>
        public RegistrationReceiptTaxRate GetRateByRate(decimal pRate)
        {
            foreach (RegistrationReceiptTaxRate rate in this)
            {
                if (rate != null && rate.Rate == pRate)
                {
                    return rate;
                }
            }

            return null;
        }

        public bool ContainsRate(decimal pRate)
        {
            return this.GetRateByRate(pRate) != null;
        }

        /// <summary>
        /// Sums the gross amounts of every entry with this rate, duplicates included, where
        /// GetRateByRate returns only the first.
        /// </summary>
        public decimal GetGrossAmountByRate(decimal pI)
        {
            decimal matches = 0;

            foreach (RegistrationReceiptTaxRate r in this)
            {
                if (r != null && r.Rate == pI)
                {
                    matches += r.GrossAmount;
                }
            }

            return matches;
        }

        /// <summary>
        /// Sets only GrossAmount; net and tax keep their old values until TryResolve recalculates
        /// them from the new gross.
        /// </summary>
        public void SetGrossValueToAll(decimal pD)
        {
            foreach (RegistrationReceiptTaxRate rate in this)
            {
                if (rate != null)
                {
                    rate.GrossAmount = pD;
                }
            }
        }

        /// <summary>
        /// Counts every entry, null ones included.
        /// </summary>
        public int GetTotalTaxrateCount()
        {
            return this.Count;
        }

        /// <summary>
        /// Rounds each rate's gross, net and tax to two places with midpoint away from zero, so a
        /// net of 100.005 becomes 100.01.
        /// </summary>
        public void Round()
        {
            foreach (RegistrationReceiptTaxRate r in this)
            {
                r.Round();
            }
        }

        /// <summary>
        /// Returns the first entry of the given classification or null.
        /// </summary>
        public RegistrationReceiptTaxRate GetRateByType(TaxClassification pType)
        {
            foreach (var rate in this)
            {
                if (rate != null && rate.TaxrateClassification == pType)
                {
                    return rate;
                }
            }

            return null;
        }
    }
}
