/*
 * Keeps the VAT definitions a register uses and translates between ids and percentages. The
 * constructor fills every new instance with seven standard entries, so callers get ids 1 to 7
 * without adding anything. Lookups scan the list in order, skip null entries and return the first
 * match. A miss is reported as null or 0 rather than by throwing.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.VatDefinition
{
    [Serializable]
    public class VatDefinitions : List<VatDefinition>
    {
        #region Propertys

        /// <summary>
        /// A public field rather than a property, set to the EUR enum name for each instance.
        /// </summary>
        public string base_currency_code = CurrencyCode.EUR.ToString();

        #endregion

        #region Constructors

        public VatDefinitions()
        {
            CreateStandardDefinitions();
        }

        #endregion

        #region Methods

        private void CreateStandardDefinitions()
        {
            /*
             1.     19 % Regelsteuersatz
            2.     7 % Ermäßigt
            3.     10,7 % Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle
            4.     5,5 % Durchschnittsatz (§24(1)Nr.1 UStG)
            5.     0 % Umsatzsteuerneutral (ohne jeglichen umsatzsteuerlichen Bezug)
            6.     0 % Nicht steuerbar
            7.     0 % Umsatzsteuerfrei
             */
            Add(new VatDefinition() { id = 1, percentage = (decimal)19 * 1, description = $"Regelsteuersatz" });
            Add(new VatDefinition() { id = 2, percentage = (decimal)7 * 1, description = $"Ermäßigt" });
            Add(new VatDefinition() { id = 3, percentage = (decimal)10.7, description = "Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle" });
            Add(new VatDefinition() { id = 4, percentage = (decimal)5.5, description = "Durchschnittsatz (§24(1)Nr.1 UStG)" });
            Add(new VatDefinition() { id = 5, percentage = 0, description = "Umsatzsteuerneutral (ohne jeglichen umsatzsteuerlichen Bezug)" });
            Add(new VatDefinition() { id = 6, percentage = 0, description = "Nicht steuerbar" });
            Add(new VatDefinition() { id = 7, percentage = 0, description = "Umsatzsteuerfrei" });
        }

        /// <summary>
        /// Compares percentages exactly as decimals and returns the first hit. Because ids 5, 6 and
        /// 7 all hold 0, with the standard entries GetByRate(0) returns id 5. An unknown rate
        /// returns null.
        /// </summary>
        public VatDefinition GetByRate(decimal pRate)
        {
            VatDefinition retVal = null;

            foreach (VatDefinition currVatDefinition in this)
            {
                if (currVatDefinition != null)
                {
                    if (currVatDefinition.percentage == pRate)
                    {
                        return currVatDefinition;
                    }
                }
            }


            return retVal;
        }

        /// <summary>
        /// Returns false only when the first entry with this rate has a different id; a rate with
        /// no entry counts as existing. Example: (2, 7) is true, (1, 7) is false, and (6, 0) is
        /// false because id 5 is found first.
        /// </summary>
        public bool DefinitionExists(long pID, decimal pRate)
        {
            var vatDefForRate = GetByRate(pRate);
            if (vatDefForRate != null && vatDefForRate.id != pID)
            {
                return false;
            }

            //es konnte ein Eintrag mit passender RateID / RateValue gefunden werden
            return true;
        }

        /// <summary>
        /// Returns 0 when no entry has the rate; no standard id is 0, so 0 marks a miss.
        /// </summary>
        public long GetIDByRate(decimal pRate)
        {
            var retVal = GetByRate(pRate);
            long id = 0;

            if (retVal != null)
            {
                id = retVal.id;
            }

            return id;
        }

        public override string ToString()
        {
            string retVal = "";

            foreach (VatDefinition currDef in this)
            {
                if (currDef != null)
                {
                    retVal = retVal + $"{currDef}" + "\n";
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns 0 for an unknown id, the same value the 0 percent entries return.
        /// </summary>
        public decimal GetRateByID(long pID)
        {
            foreach (VatDefinition currVatDefinition in this)
            {
                if (currVatDefinition != null)
                {
                    if (currVatDefinition.id == pID)
                    {
                        return currVatDefinition.percentage;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the fixed id 6, which the constructor gives to the "Nicht steuerbar" entry; the
        /// list is not searched.
        /// </summary>
        public long GetUntaxableID()
        {
            return 6;
        }

        #endregion
    }
}
