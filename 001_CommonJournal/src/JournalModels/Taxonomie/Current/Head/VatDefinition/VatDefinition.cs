/*
 * VAT rate definitions. Each VatDefinitions instance starts with seven fixed entries with ids 1 to
 * 7, three of which share the rate 0. Lookups scan in list order and return the first match, so
 * shared rates resolve to the lowest seeded id. Lookups that fail return 0 instead of null.
 * base_currency_code is a public field fixed to "EUR" at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition
{
    [Serializable]
    public class VatDefinition
    {
        [DefaultValue(0)]
        public int id { get; set; }
        [DefaultValue(0)]
        public decimal percentage { get; set; }
        [DefaultValue("")]
        public string description { get; set; }

        /// <summary>
        /// Gives id and rate on one line, then the description on the next: "ID 2 7% \n" followed
        /// by the description.
        /// </summary>
        public override string ToString()
        {
            string returnVal = $"ID {id} {percentage}% \n";
            returnVal += description;
            return returnVal;
        }
    }

    [Serializable]
    public class VatDefinitions : List<VatDefinition>
    {
        public string base_currency_code = CurrencyCode.EUR.ToString();

        /// <summary>
        /// The seven standard entries are added on every construction, so a new instance is never
        /// empty.
        /// </summary>
        public VatDefinitions()
        {
            CreateStandardDefinitions();
        }

        private void CreateStandardDefinitions()
        {

            Add(new VatDefinition
            {
                id = 1,
                percentage = (decimal)19.0,
                description = "Regelsteuersatz"

            });

            Add(new VatDefinition
            {
                id = 2,
                percentage = (decimal)7.0,
                description = "Ermäßigt"
            });

            Add(new VatDefinition
            {
                id = 3,
                percentage = (decimal)10.7,
                description = "Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle"
            });

            Add(new VatDefinition
            {
                id = 4,
                percentage = (decimal)5.5,
                description = "Durchschnittsatz (§24(1)Nr.1 UStG)"
            });

            // Ids 5, 6 and 7 all use rate 0, so any rate lookup for 0 finds id 5 only.
            Add(new VatDefinition
            {
                id = 5,
                percentage = (decimal)0,
                description = "Umsatzsteuerneutral (ohne jeglichen umsatzsteuerlichen Bezug)"

            });

            Add(new VatDefinition
            {
                id = 6,
                percentage = (decimal)0,
                description = "Nicht steuerbar"

            });
            Add(new VatDefinition
            {
                id = 7,
                percentage = (decimal)0,
                description = "Umsatzsteuerfrei"
            });
        }

        /// <summary>
        /// First non-null definition with exactly this rate, or null. A rate of 19.0 matches id 1,
        /// and 0 matches id 5.
        /// </summary>
        public VatDefinition GetByRate(decimal pRate)
        {
            foreach (var vatDefinition in this)
            {
                if (vatDefinition != null && vatDefinition.percentage == pRate)
                {
                    return vatDefinition;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the rate is unknown, or when a definition with this rate has this id.
        /// </summary>
        public bool DefinitionExists(long pID, decimal pRate)
        {
            var rate = GetByRate(pRate);
            if (rate != null)
            {
                // This checks any entry, not only the one GetByRate found, so (6, 0) is true even
                // though GetByRate(0) gives id 5. (1, 7) is false, and (9, 16) is true because
                // rate 16 is not defined.
                if (!Exists(d => d != null && d.id == pID && d.percentage == pRate))
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// An unknown rate gives 0, which no seeded entry uses. A rate of 7 gives 2.
        /// </summary>
        public long GetIDByRate(decimal pRate)
        {
            var rate = GetByRate(pRate);
            long returnval = 0;
            if (rate != null)
            {
                returnval=rate.id;

            }
           

            return returnval;
        }

        /// <summary>
        /// Each non-null definition is followed by a newline, so every entry takes two lines.
        /// </summary>
        public override string ToString()
        {
            string returnVal = "";
            foreach (var vatDefinition in this)
            {
                if (vatDefinition != null)
                {
                    returnVal += vatDefinition + "\n";
                }


            }
            return returnVal;
        }

        /// <summary>
        /// An unknown id gives 0, the same value that ids 5 to 7 return. The caller cannot tell
        /// them apart by this result.
        /// </summary>
        public decimal GetRateByID(long pID)
        {
            foreach (var vatDefinition in this)
            {
                if (vatDefinition!=null &&  vatDefinition.id== pID)
                {
                    return vatDefinition.percentage;
                }
            }
            return 0;
        }

        /// <summary>
        /// A fixed 6, which matches the seeded entry with id 6. It does not read the list, so it
        /// ignores any changes made to it.
        /// </summary>
        public long GetUntaxableID()
        {
            return 6;
        }
    }
}
