using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Tables.Position
{
    /// <summary>
    /// Dictionary, mit dem die Zugehörigkeit Position und Steuersatz modelliert werden kann
    /// </summary>
    public class Rate2PositionsMapping : Dictionary<RegistrationReceiptTaxRate,PositionRowList>
    {
        /// <summary>
        /// Gibt true zurück, wenn es für den Ratentyp bereits einen Key gibt
        /// </summary>
        /// <param name="pRate">Ratentyp zum prüfen ob er vorhanden ist</param>
        /// <returns></returns>
        public bool ContainsRate(RegistrationReceiptTaxRate pRate)
        {
            if(pRate == null)
            {
                return false;
            }

            foreach (var pair in this)
            {
                RegistrationReceiptTaxRate tmpRate = pair.Key;

                if(tmpRate != null && RateEqualsOther(pRate, tmpRate))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gibt true zurück, wenn beide Steuersätze gleich sind
        /// </summary>
        /// <param name="pRate1"></param>
        /// <param name="pRate2"></param>
        /// <returns></returns>
        public bool RateEqualsOther(RegistrationReceiptTaxRate pRate1, RegistrationReceiptTaxRate pRate2)
        {
            return pRate1.TaxID == pRate2.TaxID && pRate1.Rate == pRate2.Rate;
        }

        /// <summary>
        /// Fügt einen Ratentyp hinzu
        /// </summary>
        /// <param name="pRate"></param>
        public void AddRate(RegistrationReceiptTaxRate pRate)
        {
            if(pRate == null)
            {
                return;
            }

            base.Add(pRate, new PositionRowList());
        }

        public void AddPositionToRate(PositionRow pRow, RegistrationReceiptTaxRate pRate)
        {
            // Positions whose rate has no key are dropped without notice.
            PositionRowList rowList = GetPositionsByRate(pRate);
            if (rowList != null)
            {
                rowList.Add(pRow);
            }
        }

        private PositionRowList GetPositionsByRate(RegistrationReceiptTaxRate pRate)
        {
            foreach (KeyValuePair<RegistrationReceiptTaxRate,PositionRowList> pair in this)
            {
                var key = pair.Key;
                // A null key in the dictionary would throw here.
                if(RateEqualsOther(key,pRate))
                {
                    return pair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Gibt true zurück, wenn es für den Ratentyp bereits einen Key gibt
        /// </summary>
        /// <param name="pRate">Ratentyp zum prüfen ob er vorhanden ist</param>
        /// <returns></returns>
        public bool ContainsRate(decimal pRate, int pID)
        {
            foreach (KeyValuePair<RegistrationReceiptTaxRate,PositionRowList> pair in this)
            {
                var key = pair.Key;

                // A null key ends the search and reports not found, even if a later key matches.
                if(key == null)
                {
                    return false;
                }

                if (key.TaxID == pID && key.Rate == pRate)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fügt einen Ratentyp hinzu
        /// </summary>
        /// <param name="pRate"></param>
        public void AddRate(decimal pRate, int pID)
        {
            RegistrationReceiptTaxRate rate = new RegistrationReceiptTaxRate(pRate, pID);
            this.AddRate(rate);
        }

        public void AddPositionToRate(PositionRow pRow, decimal pRate, int pID)
        {
            RegistrationReceiptTaxRate rate = new RegistrationReceiptTaxRate(pRate, pID);
            this.AddPositionToRate(pRow, rate);
        }
    }
}
