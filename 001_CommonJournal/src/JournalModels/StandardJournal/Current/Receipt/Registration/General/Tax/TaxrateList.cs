/*
 * Keeps the per-rate entries of a receipt as a list and merges amounts into it in two ways.
 * Merging by TaxID also folds entries with duplicate IDs together; merging by rate percent adds to
 * the first entry with that rate. The merge methods store new entries as copies made with the
 * entry's copy constructor, and the list's copy constructor copies each entry too. Other methods
 * sum, reverse, resolve, round or overwrite the amounts of all entries in place.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;


namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax
{
    [Serializable]
    public class TaxrateList : List<RegistrationReceiptTaxRate>
    {
        /// <summary>
        /// Carried over by the copy constructor, and shown by ToString as a take-out marker line
        /// after the entries.
        /// </summary>
        public bool IsTakeOutReceipt { get; set; }

        /// <summary>
        /// Copies each entry through its copy constructor, so a null entry in the source becomes a
        /// zero-valued entry rather than a null. A null list gives an empty list with
        /// IsTakeOutReceipt false.
        /// </summary>
        public TaxrateList(TaxrateList pRates)
        {
            if (pRates == null)
            {
                return;
            }
            IsTakeOutReceipt = pRates.IsTakeOutReceipt;
            foreach (var rate in pRates)
            {
                var newRate = new RegistrationReceiptTaxRate(rate);
                Add(newRate);
            }
        }

        public TaxrateList()
        {
        }

        /// <summary>
        /// Null entries are skipped, and an empty list sums to 0.
        /// </summary>
        public decimal GetTotalGrossAmount()
        {
            var sum = 0M;
            foreach (var rate in this)
            {
                if (rate != null)
                {
                    sum += rate.GrossAmount;
                }
            }

            return sum;
        }

        /// <summary>
        /// With several entries of the same TaxID, the later ones are added into the first one
        /// found and removed from the list, so each amount is counted once.
        /// </summary>
        public RegistrationReceiptTaxRate GetRateByID(int pTaxID)
        {
            RegistrationReceiptTaxRate foundRate = null;
            foreach (var rate in this)
            {
                if (rate != null && rate.TaxID == pTaxID)
                {
                    if (foundRate == null)
                    {
                        foundRate = rate;
                    }
                    else
                    {
                        foundRate.AddFromOther(rate);
                    }
                }
            }

            if (foundRate != null)
            {
                // Runs after the loop, because removing inside the foreach would break the
                // enumeration. Only the first match stays, now holding the merged amounts.
                RemoveAll(r => r != null && !ReferenceEquals(r, foundRate) && r.TaxID == pTaxID);
            }

            return foundRate;
        }

        /// <summary>
        /// Stops at the first entry with any nonzero amount. An empty list returns false.
        /// </summary>
        public bool AnyValuesSet()
        {
            foreach (var registrationReceiptTaxRate in this)
            {
                if (registrationReceiptTaxRate.AnyValuesSet())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes one line per entry, each ended with CR LF.
        /// </summary>
        public override string ToString()
        {
            string ret = "";
            foreach (RegistrationReceiptTaxRate rate in this)
            {
                ret += rate + "\r\n";
            }

            if (IsTakeOutReceipt)
            {
                ret += "T A K E O U T\r\n";
            }

            return ret;
        }

        /// <summary>
        /// Aggregation by TaxID adds the three amounts into the existing entry and ignores Rate.
        /// When no entry matches, a copy of the given object is stored, so later aggregations leave
        /// the caller's object untouched.
        /// </summary>
        public void AddOrAggregateByTaxID(RegistrationReceiptTaxRate pTaxRate)
        {
            // GetRateByID may already shrink the list by merging duplicate TaxIDs before the new
            // amounts are added.
            var rateById = GetRateByID(pTaxRate.TaxID);
            if (rateById != null)
            {
                rateById.GrossAmount += pTaxRate.GrossAmount;
                rateById.NetAmount += pTaxRate.NetAmount;
                rateById.TaxAmount += pTaxRate.TaxAmount;
                return;
            }
            Add(new RegistrationReceiptTaxRate(pTaxRate));
        }

        public void ReverseValues()
        {
            foreach (var rate in this)
            {
                if (rate != null)
                {
                    rate.ReverseValues();
                }
            }
        }

        /// <summary>
        /// Calls TryResolve on each non-null entry. Entries that have a gross amount end up with
        /// net and tax recomputed from their rate.
        /// </summary>
        public void ResolveTaxes()
        {
            foreach (var rate in this)
            {
                if (rate != null)
                {
                    rate.TryResolve();
                }
            }
        }

        /// <summary>
        /// The temporary entry has Rate 0, so a newly added entry keeps rate 0 until TryResolve
        /// presumes one. For example, 11.90 under ID 2 adds to the gross of an existing ID 2 entry.
        /// </summary>
        public void AddOrAggregateByTaxID(decimal pAmount, int pTaxID)
        {
            var rateById = new RegistrationReceiptTaxRate {GrossAmount = pAmount, TaxID = pTaxID};
            AddOrAggregateByTaxID(rateById);
        }

        /// <summary>
        /// Merges each entry of the other list in turn. A null list does nothing.
        /// </summary>
        public void AddOrAggregateByTaxID(TaxrateList pTaxRate)
        {
            if (pTaxRate != null)
            {
                foreach (var rate in pTaxRate)
                {
                    AddOrAggregateByTaxID(rate);
                }
            }
        }

        /// <summary>
        /// Returns the first non-null entry whose rate equals pRate exactly, or null. Unlike
        /// GetRateByID, later entries with the same rate are left untouched.
        /// </summary>
        public RegistrationReceiptTaxRate GetRateByRate(decimal pRate)
        {
            foreach (var rate in this)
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
            var rateByRate = GetRateByRate(pRate);
            return rateByRate != null;
        }

        /// <summary>
        /// A matching entry absorbs the three amounts through AddFromOther and keeps its own TaxID.
        /// Otherwise a copy is appended, so the caller's object is not changed later.
        /// </summary>
        public void AddOrAggregateByTaxrate(RegistrationReceiptTaxRate pRate)
        {
            var rateByRate = GetRateByRate(pRate.Rate);
            if (rateByRate == null)
            {
                var newTaxRate = new RegistrationReceiptTaxRate(pRate);
                Add(newTaxRate);
            }
            else
            {
                rateByRate.AddFromOther(pRate);
            }
        }

        /// <summary>
        /// The new entry carries TaxID 0, since only the rate and gross are set.
        /// </summary>
        public void AddOrAggregateByTaxrate(decimal pGrossAmount, decimal pRate)
        {
            var rateByRate = new RegistrationReceiptTaxRate {Rate = pRate, GrossAmount = pGrossAmount};
            AddOrAggregateByTaxrate(rateByRate);
        }

        public void AddOrAggregateByTaxrate(TaxrateList pTaxes)
        {
            if (pTaxes != null)
            {
                foreach (var rate in pTaxes)
                    {
                    AddOrAggregateByTaxrate(rate);
                }
            }
        }

        /// <summary>
        /// Sums the gross of every entry with that rate, so duplicates added directly through Add
        /// are included. No match gives 0.
        /// </summary>
        public decimal GetGrossAmountByRate(decimal pI)
        {
            decimal ret = 0;
            foreach (var rate in this)
            {
                if (rate != null && rate.Rate == pI)
                {
                    ret += rate.GrossAmount;
                }
            }

            return ret;
        }

        /// <summary>
        /// Overwrites rather than adds: every non-null entry gets the same gross, while net and tax
        /// keep their values.
        /// </summary>
        public void SetGrossValueToAll(decimal pD)
        {
            foreach (var rate in this)
            {
                if (rate != null)
                {
                    rate.GrossAmount = pD;
                }
            }
        }

        /// <summary>
        /// Counts every element, null ones included.
        /// </summary>
        public int GetTotalTaxrateCount()
        {
            return Count;
        }

        /// <summary>
        /// Rounds each entry to two decimals, as RegistrationReceiptTaxRate.Round does.
        /// </summary>
        public void Round()
        {
            foreach (var rate in this)
            {
                rate.Round();
            }
        }

        /// <summary>
        /// Returns the first entry whose TaxrateType matches, or null when none does.
        /// </summary>
        public RegistrationReceiptTaxRate GetRateByType(TaxrateType pType)
        {
            foreach (var rate in this)
            {
                if (rate.TaxrateType == pType)
                {
                    return rate;
                }
            }

            return null;
        }
    }
}
