using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A new list already holds seven fixed rates, so anything added later comes after them and may
    /// repeat a rate.
    /// </summary>
    [Serializable]
    public class VatDefinitions : List<VatDefinition>
    {
        /// <summary>
        /// Base Currency
        /// </summary>
        public String base_currency_code = CurrencyCode.EUR.ToString();

        public VatDefinitions()
        {
            // Runs on every construction, including deserialization into this type, so the
            // defaults are always present first.
            CreateStandardDefinitions();
        }

        /// <summary>
        /// Erzeugt die Standard-Vat-Definitions
        /// </summary>
        private void CreateStandardDefinitions()
        {
            // Ids 1 to 7 are fixed here; rate lookups return the first match, so for 0 percent
            // only id 5 is ever found, never 6 or 7.
            this.Add(new VatDefinition() { id = 1, percentage = 19, description = "Regelsteuersatz" });
            this.Add(new VatDefinition() { id = 2, percentage = 7, description = "Ermäßigt" });
            this.Add(new VatDefinition() { id = 3, percentage = 10.7M, description = "Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle" });
            this.Add(new VatDefinition() { id = 4, percentage = 5.5M, description = "Durchschnittsatz (§24(1)Nr.1 UStG)" });
            this.Add(new VatDefinition() { id = 5, percentage = 0, description = "Umsatzsteuerneutral (ohne jeglichen umsatzsteuerlichen Bezug)" });
            this.Add(new VatDefinition() { id = 6, percentage = 0, description = "Nicht steuerbar" });
            this.Add(new VatDefinition() { id = 7, percentage = 0, description = "Umsatzsteuerfrei" });
        }

        /// <summary>
        /// Gibts die mit eier Rate die mit der übergebenen überin stimmt zurück
        /// </summary>
        /// <param name="pRate"></param>
        /// <returns></returns>
        public VatDefinition GetByRate(decimal pRate)
        {
            // Scans in list order and skips null entries; no match returns null.
            foreach (VatDefinition lVat in this)
            {
                if (lVat != null)
                {
                    if (lVat.percentage == pRate)
                    {
                        return lVat;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gibt false zurück, wenn die VatDefinition zur Rate eine andere ID besitzt
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pRate"></param>
        /// <returns></returns>
        public bool DefinitionExists(long pID, decimal pRate)
        {
            // Returns true when no definition has the rate at all, and also when the first one
            // with that rate has this id.
            VatDefinition tmpValidUID = this.GetByRate(pRate);
            if (tmpValidUID != null && tmpValidUID.id != pID)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gibts die ID der VAT-definition zurück, die die übergebene Rate besitzt
        /// </summary>
        /// <param name="pRate"></param>
        /// <returns></returns>
        public long GetIDByRate(decimal pRate)
        {
            VatDefinition tmpValidUID = this.GetByRate(pRate);
            // Zero means no definition has the rate, since none of the defaults uses id 0.
            long tmpResult = 0;
            if (tmpValidUID != null)
            {
                tmpResult = tmpValidUID.id;
            }
            return tmpResult;
        }

        public override string ToString()
        {
            String tmpResult = "";
            foreach (VatDefinition lEntry in this)
            {
                if (lEntry != null)
                {
                    tmpResult += lEntry + "\n";
                }
            }
            return tmpResult;
        }

        /// <summary>
        /// Returns 0 for an unknown id, the same value as the zero-rate definitions, so the caller
        /// cannot tell the two apart.
        /// </summary>
        public decimal GetRateByID(long pID)
        {
            foreach (VatDefinition lEntry in this)
            {
                if (lEntry != null)
                {
                    if (lEntry.id == pID)
                    {
                        return lEntry.percentage;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Gibt ein einen Wert zurück wenn ein Wert aufgrund eines Umsatzsteuerneutralen Wertes zurückgegeben wird
        /// </summary>
        /// <returns></returns>
        public long GetUntaxableID()
        {
            // Fixed id, independent of the list contents.
            return 6;
        }

    }
}
