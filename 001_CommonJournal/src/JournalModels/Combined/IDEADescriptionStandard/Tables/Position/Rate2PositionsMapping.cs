/*
 * Groups positions by tax rate and tax ID, with RegistrationReceiptTaxRate objects as the
 * dictionary keys. Lookups scan all keys and compare TaxID and Rate instead of using the
 * dictionary's own key lookup. A newly built key with the same pair therefore finds the list
 * stored under an earlier key. Callers check ContainsRate before AddRate, then add rows with
 * AddPositionToRate.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position
{
	public class Rate2PositionsMapping : Dictionary<RegistrationReceiptTaxRate, PositionRowList>
    {
        public bool ContainsRate(RegistrationReceiptTaxRate pRate)
        {
            if (pRate == null)
                return false;

            foreach (KeyValuePair<RegistrationReceiptTaxRate, PositionRowList> item in this)
            {
                RegistrationReceiptTaxRate r = item.Key;
                if (r != null && RateEqualsOther(pRate, r))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both arguments must be non-null. Two rates match only when both TaxID and Rate are
        /// equal, with the decimals compared by value.
        /// </summary>
        public bool RateEqualsOther(RegistrationReceiptTaxRate pRate1, RegistrationReceiptTaxRate pRate2)
        {
            return pRate1.TaxID == pRate2.TaxID
                && pRate1.Rate == pRate2.Rate;
        }

        /// <summary>
        /// A null rate is ignored. Dictionary.Add throws if the key already counts as present under
        /// the key type's own equality.
        /// </summary>
        public void AddRate(RegistrationReceiptTaxRate pRate)
        {
            if (pRate == null)
                return;

            this.Add(pRate, new PositionRowList());
        }

        /// <summary>
        /// If no key matches the pair, the row is dropped without notice.
        /// </summary>
        public void AddPositionToRate(PositionRow pRow, RegistrationReceiptTaxRate pRate)
        {
            PositionRowList rows = GetPositionsByRate(pRate);
            if (rows != null)
                rows.Add(pRow);
        }

        private PositionRowList GetPositionsByRate(RegistrationReceiptTaxRate pRate)
        {
            foreach (KeyValuePair<RegistrationReceiptTaxRate, PositionRowList> item in this)
            {
                RegistrationReceiptTaxRate r = item.Key;
                if (RateEqualsOther(r, pRate))
                {
                    return item.Value;
                }
            }
            return null;
        }

        public bool ContainsRate(decimal pRate, int pID)
        {
            foreach (KeyValuePair<RegistrationReceiptTaxRate, PositionRowList> item in this)
            {
                RegistrationReceiptTaxRate r = item.Key;
                if (r == null)
                    return false;

                if (r.TaxID == pID && r.Rate == pRate)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each call builds a new key object from the pair.
        /// </summary>
        public void AddRate(decimal pRate, int pID)
        {
            RegistrationReceiptTaxRate rate = new RegistrationReceiptTaxRate(pRate, pID);
            AddRate(rate);
        }

        public void AddPositionToRate(PositionRow pRow, decimal pRate, int pID)
        {
            RegistrationReceiptTaxRate rate = new RegistrationReceiptTaxRate(pRate, pID);
            AddPositionToRate(pRow, rate);
        }
    }
}
