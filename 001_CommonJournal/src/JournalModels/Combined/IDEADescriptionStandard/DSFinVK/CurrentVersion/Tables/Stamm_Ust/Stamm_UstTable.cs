/*
 * Manages the Stamm_USt table of VAT rates used in cash closings. A dictionary built on first use
 * maps each DSFinVKTaxrateType to a template row with key, rate and German description. Lookups by
 * type, key or rate read these templates, and the Add methods clone them into Rows stamped with a
 * closing's keys. CSV import parses lines into rows appended directly to Rows, and serialization
 * writes the header followed by every row.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust
{
    public class Stamm_UstTable : ADSFinVKTable<Stamm_UstRow>
    {
        #region Private Fields

        /// <summary>
        /// A cache of the template rows, filled on the first access to VatDefinitions and not
        /// rebuilt afterwards.
        /// </summary>
        private Dictionary<DSFinVKTaxrateType, Stamm_UstRow> mVatDefinitions;

        #endregion

        #region Public Constructors

        public Stamm_UstTable(AIDEADescriptionModel pOwner) : base("Stamm_USt", "Die verwendeten Steuersätze innerhalb der Kassenabschlüsse. Ab dem USt-Schlüssel (id) 1000 können besondere umsatzsteuerliche Sachverhalte kenntlich gemacht werden", pOwner, new List<String> { "UST_BESCHR", "UST_SATZ" }, null, TableClass.RootData)
        {
            // UST_SCHLUESSEL is registered as a key attribute in addition to the column names
            // passed to the base.
            AddKeyAttribute("UST_SCHLUESSEL");
        }

        #endregion

        #region Override methods

        public override int GetRowCount()
        {
            // A null Rows list counts as zero rows.
            if (Rows == null)
            {
                return 0;
            }

            return Rows.Count;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(Stamm_UstRow), true);
        }

        public override DateTime GetEndDate()
        {
            // No date range applies, so both start and end are default(DateTime).
            return new DateTime();
        }

        public override DateTime GetStartDate()
        {
            return new DateTime();
        }

        protected override string SerializeToCSVString()
        {
            String lReturnString = "";

            if (Rows != null)
            {
                foreach (Stamm_UstRow lCurrent in this.Rows)
                {
                    lReturnString += this.SerializeRowToCSV(lCurrent);
                }
            }

            return WriteTableHeader() + lReturnString;
        }
        public override decimal GetControlSum()
        { 
            // No control sum is kept for VAT rates, so 0 is returned.
            return 0;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            if (string.IsNullOrEmpty(pCSVLine))
            {
                return;
            }

            // Without table metadata the line is ignored, just as an empty or null line is.
            if (this.TableMetadata == null)
            {
                return;
            }

            Stamm_UstRow lRow = new Stamm_UstRow(this);

            lRow.AddCSVLine(pCSVLine);

            if (Rows == null)
            {
                Rows = new List<Stamm_UstRow>();
            }

            // The row is appended directly to Rows instead of going through AddRow.
            Rows.Add(lRow);
        }

        #endregion

        #region Private Properties

        private Dictionary<DSFinVKTaxrateType, Stamm_UstRow> VatDefinitions
        {
            get
            {
                // The dictionary is built once, on first use, and keys 1 to 7 follow the seven tax
                // types in the order listed below.
                if (mVatDefinitions == null)
                {
                    mVatDefinitions = new Dictionary<DSFinVKTaxrateType, Stamm_UstRow>()
                 {
                     { DSFinVKTaxrateType.Standard, new Stamm_UstRow(this) { UST_BESCHR = "Regelsteuersatz", UST_SATZ = "19.00", UST_SCHLUESSEL = 1 } },
                     { DSFinVKTaxrateType.Lowered, new Stamm_UstRow(this) { UST_BESCHR = "Ermäßigt", UST_SATZ = "7.00", UST_SCHLUESSEL = 2 } },
                     { DSFinVKTaxrateType.Average, new Stamm_UstRow(this) { UST_BESCHR = "Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle" , UST_SATZ = "10.70", UST_SCHLUESSEL = 3 } },
                     { DSFinVKTaxrateType.AverageOther, new Stamm_UstRow(this) { UST_BESCHR = "Durchschnittsatz (§24(1)Nr.1 UStG)" , UST_SATZ = "5.50", UST_SCHLUESSEL = 4 } },
                     { DSFinVKTaxrateType.NotTaxable, new Stamm_UstRow(this) { UST_BESCHR = "Nicht steuerbar", UST_SATZ = "0.00", UST_SCHLUESSEL = 5 } },
                     { DSFinVKTaxrateType.Taxfree, new Stamm_UstRow(this) { UST_BESCHR = "Umsatzsteuerfrei", UST_SATZ = "0.00", UST_SCHLUESSEL = 6 } },
                     { DSFinVKTaxrateType.TaxrateNotDeterminable, new Stamm_UstRow(this) { UST_BESCHR = "UmsatzSteuerNichtErmittelbar", UST_SATZ = "0.00", UST_SCHLUESSEL = 7 } }
                 };

                    foreach (KeyValuePair<DSFinVKTaxrateType, Stamm_UstRow> lPair in mVatDefinitions)
                    {
                        if (lPair.Value != null)
                        {
                            // Each template's rate text is parsed with the invariant culture, so
                            // "19.00" becomes 19.00m, and an empty rate becomes 0. The decimal is
                            // then handed to SetPropertyByName for UST_SATZ.
                            decimal lRate = 0;
                            if (!string.IsNullOrEmpty(lPair.Value.UST_SATZ))
                            {
                                lRate = decimal.Parse(lPair.Value.UST_SATZ, CultureInfo.InvariantCulture);
                            }
                            //Covert UST_SATZ to decimal
                            lPair.Value.SetPropertyByName("UST_SATZ", lRate);

                        }

                    }

                }

                return mVatDefinitions;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the key of the template for pType, such as 2 for Lowered, or 0 when the type has
        /// no template.
        /// </summary>
        public int GetIDByType(DSFinVKTaxrateType pType)
        {
            if (VatDefinitions != null)
            {
                foreach (KeyValuePair<DSFinVKTaxrateType, Stamm_UstRow> lCurrentPair in this.VatDefinitions)
                {
                    if (lCurrentPair.Key == pType)
                    {
                        if (lCurrentPair.Value != null)
                        {
                            return (lCurrentPair.Value.UST_SCHLUESSEL);
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// A known key yields a copy of its template. Any other key, such as 1000, yields a bare
        /// row that carries only that key and the owner.
        /// </summary>
        private Stamm_UstRow CreateRowByID(int pID)
        {
            if (VatDefinitions != null)
            {
                foreach (KeyValuePair<DSFinVKTaxrateType, Stamm_UstRow> lCurrentPair in this.VatDefinitions)
                {
                    if ((lCurrentPair.Value != null) && (lCurrentPair.Value.UST_SCHLUESSEL == pID))
                    {
                        return new Stamm_UstRow(lCurrentPair.Value);
                    }
                }
            }

            Stamm_UstRow lReturnRow = new Stamm_UstRow(this);
            lReturnRow.UST_SCHLUESSEL = pID;

            return lReturnRow;
        }

        /// <summary>
        /// Only pType and pZID are used; a copy of the template is added, carrying pZID as Z_NR.
        /// </summary>
        public void Add(DSFinVKTaxrateType pType, long pZID, decimal pPercentage = 0, string pDefintions = "")
        {
            // The dictionary indexer throws KeyNotFoundException for a type without a template.
            // Z_NR is pZID formatted with the invariant culture, so 42 becomes "42".
            Stamm_UstRow pVat = new Stamm_UstRow(this.VatDefinitions[pType]) { Z_NR = pZID.ToString(CultureInfo.InvariantCulture) };
            AddRow(pVat);
        }

        public void AddIfNotExists(int ustSchluessel, string zNr)
        {
            // Existence is checked on the key and Z_NR only, so the same key under another closing
            // number is added again.
            if (Get(ustSchluessel, zNr) == null)
            {
                Stamm_UstRow lNewRow = CreateRowByID(ustSchluessel);
                lNewRow.Z_NR = zNr;
                AddRow(lNewRow);
            }
        }

        private Stamm_UstRow Get(int pTaxId, string pZNr)
        {
            if (Rows != null)
            {
                foreach (Stamm_UstRow lCurrent in this.Rows)
                {
                    // Null rows are skipped, and the first row with an equal key and closing
                    // number is returned.
                    if ((lCurrent != null) && (lCurrent.UST_SCHLUESSEL == pTaxId) && (lCurrent.Z_NR == pZNr))
                    {
                        return lCurrent;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A comma is replaced by a dot before parsing with the invariant culture, so the match
        /// does not depend on the current culture. Returns 0 when no rate matches.
        /// </summary>
        public int GetIDByRate(decimal pRate)
        {
            if (VatDefinitions != null)
            {
                foreach (KeyValuePair<DSFinVKTaxrateType, Stamm_UstRow> lCurrentPair in this.VatDefinitions)
                {
                    if (lCurrentPair.Value != null)
                    {
                        if (!String.IsNullOrEmpty(lCurrentPair.Value.UST_SATZ))
                        {
                            // Decimal equality ignores scale, so 7 matches "7.00" and returns 2.
                            // Three templates share "0.00", so a rate of 0 returns whichever of
                            // keys 5, 6 or 7 is enumerated first.
                            if (decimal.Parse((lCurrentPair.Value.UST_SATZ).Replace(",", "."), CultureInfo.InvariantCulture) == pRate)
                            {
                                return lCurrentPair.Value.UST_SCHLUESSEL;
                            }
                        }
                    }
                }
            }

            return 0;
        }

        public void DefineAllRowsByCPC(StammabschlussRow pCPC)
        {
            if (VatDefinitions != null)
            {
                if (pCPC != null)
                {
                    foreach (KeyValuePair<DSFinVKTaxrateType, Stamm_UstRow> lCurrentPair in this.VatDefinitions)
                    {
                        // One row is added per template, seven in all, each carrying the closing's
                        // Z_NR, Z_ERSTELLUNG and Z_KASSE_ID. There is no duplicate check, so a
                        // second call for the same closing adds seven more.
                        Stamm_UstRow lRow = new Stamm_UstRow(lCurrentPair.Value) { Z_NR = pCPC.Z_NR, Z_ERSTELLUNG = pCPC.Z_ERSTELLUNG, Z_KASSE_ID = pCPC.Z_KASSE_ID };
                        AddRow(lRow);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the template rate for pID as a boxed decimal parsed with decimal.Parse. An
        /// unknown key, an empty rate or a parse exception returns 0.
        /// </summary>
        public Object GetRateByID(int pID)
        {
            decimal lValue = 0;
            foreach (KeyValuePair<DSFinVKTaxrateType, Stamm_UstRow> lCurrentPair in this.VatDefinitions)
            {
                if (lCurrentPair.Value != null)
                {
                    if (lCurrentPair.Value.UST_SCHLUESSEL == pID)
                    {
                        try
                        {
                            if (!String.IsNullOrEmpty(lCurrentPair.Value.UST_SATZ))
                            {
                                return decimal.Parse(lCurrentPair.Value.UST_SATZ);
                            }
                        }
                        catch (Exception)
                        {
                            return lValue;
                        }
                    }
                }
            }
            return lValue;
        }

        /// <summary>
        /// Matches on the closing keys and on pUstKey compared with UST_SCHLUESSEL.
        /// </summary>
        public Stamm_UstRow GetRowByKeys(string pTranZNr, string pTranZErstellung, string pTranZKasseID, string pUstKey)
        {
            if (Rows != null)
            {
                foreach (Stamm_UstRow lCurrent in this.Rows)
                {

                    // The key is compared as text, with UST_SCHLUESSEL formatted in the invariant
                    // culture, so a pUstKey of "1" matches key 1 but "01" does not.
                    if ((lCurrent.Z_ERSTELLUNG == pTranZErstellung) &&
                        (lCurrent.Z_NR == pTranZNr) &&
                        (lCurrent.Z_KASSE_ID == pTranZKasseID) &&
                        (lCurrent.UST_SCHLUESSEL.ToString(CultureInfo.InvariantCulture) == pUstKey))
                    {
                        return lCurrent;
                    }

                }
            }

            return null;
        }

        #endregion
    }
}
