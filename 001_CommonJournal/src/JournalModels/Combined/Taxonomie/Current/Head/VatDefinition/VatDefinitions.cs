/*
 * Table of VAT rates, pre-filled by the constructor with seven entries numbered 1 to 7, answering
 * lookups by rate and by ID with linear scans. Three entries share rate 0, so every rate-based
 * lookup for 0 resolves to ID 5, the first of them, while lookups by ID reach all seven.
 * DefinitionExists and GetIDByRate go through GetByRate; GetRateByID scans by ID directly.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition
{
    [Serializable]
    public class VatDefinitions : List<VatDefinition>
    {
        /// <summary>
        /// Starts as the enum name of EUR.
        /// </summary>
        public string base_currency_code = CurrencyCode.EUR.ToString();
        public VatDefinitions()
        {
            // Every new instance, whatever creates it, starts with the seven standard entries.
            CreateStandardDefinitions();
        }

        private void CreateStandardDefinitions()
        {
            Add(new VatDefinition
            {
                id = 1,
                percentage = 19M,
                description = "Regelsteuersatz"
            });
            Add(new VatDefinition
            {
                id = 2,
                percentage = 7M,
                description = "Ermäßigt"
            });
            Add(new VatDefinition
            {
                id = 3,
                percentage = 10.7M,
                description = "Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle"
            });
            Add(new VatDefinition
            {
                id = 4,
                percentage = 5.5M,
                description = "Durchschnittsatz (§24(1)Nr.1 UStG)"
            });
            // IDs 5, 6 and 7 all carry rate 0; rate lookups only ever find ID 5.
            Add(new VatDefinition
            {
                id = 5,
                percentage = 0M,
                description = "Umsatzsteuerneutral (ohne jeglichen umsatzsteuerlichen Bezug)"
            });
            Add(new VatDefinition
            {
                id = 6,
                percentage = 0M,
                description = "Nicht steuerbar"
            });
            Add(new VatDefinition
            {
                id = 7,
                percentage = 0M,
                description = "Umsatzsteuerfrei"
            });
        }

        /// <summary>
        /// Returns the first entry with exactly this rate, or null. Decimal equality ignores scale,
        /// so 19.0M matches 19M.
        /// </summary>
        public VatDefinition GetByRate(decimal pRate)
        {
            foreach (var item in this)
            {
                if ((item != null) && (item.percentage == pRate))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// True unless the first entry with this rate has another ID; an unknown rate also gives
        /// true. Examples: (6, 0) is false because rate 0 finds ID 5 first, (1, 19) is true and (9,
        /// 12) is true.
        /// </summary>
        public bool DefinitionExists(long pID, decimal pRate)
        {
            var temp = GetByRate(pRate);
            if ((temp != null) && (temp.id != pID))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 0 means no entry has this rate; no standard entry uses ID 0.
        /// </summary>
        public long GetIDByRate(decimal pRate)
        {
            var temp = GetByRate(pRate);
            var retVal = 0L;

            if (temp != null)
            {
                retVal = temp.id;
            }
            return retVal;
        }

        public override string ToString()
        {
            var retVal = "";
            foreach (var def in this)
            {
                if (def != null)
                {
                    // Writes one line per non-null entry.
                    retVal += def + "\n";
                }
            }
            return retVal;
        }

        /// <summary>
        /// An unknown ID also gives 0, the same result as the zero-rate IDs 5 to 7, so the result
        /// alone cannot tell them apart.
        /// </summary>
        public decimal GetRateByID(long pID)
        {
            foreach (var item in this)
            {
                if ((item != null) && (item.id == pID))
                {
                    return item.percentage;
                }
            }
            return 0M;
        }

        /// <summary>
        /// Gibt die Standard ID zurück für  "Nicht steuerbar"
        /// </summary>
        public long GetUntaxableID()
        {
            // Fixed ID matching the "Nicht steuerbar" entry created above. It is not looked up, so
            // changing that entry's ID means changing this value too.
            return 6;
        }
    }
}
