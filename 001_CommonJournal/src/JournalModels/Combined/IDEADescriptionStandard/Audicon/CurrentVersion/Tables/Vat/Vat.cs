/*
 * Builds the VAT table of an Audicon export. A lazily built map from TaxClassification to a fixed
 * definition row (key, rate and description) supplies templates. Rows are added as copies of these
 * templates, each tagged with a closing number Z_NR. AddIfNotExists first looks up the key and
 * closing-number pair, while Add by type adds without checking. GetIDByType and GetIDByRate map a
 * type or a rate back to its key, and return 0 when nothing matches. Rows is written out as CSV
 * with ServiceStack's CsvSerializer.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Vat.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Vat
{
    public class Vat : AAudiconAKOTable
    {
        private VatRows mRows;
        /// <summary>
        /// Template rows for each tax class, read only through VatDefinitions, which fills the map
        /// on first use.
        /// </summary>
        private Dictionary<TaxClassification, VatRow> mVatDefinitions;

        public Vat(AIDEADescriptionModel pOwner) : base(AudiconTableNames.vat, "Die verwendeten Steuersätze innerhalb der Kassenabschlüsse. Ab dem USt-Schlüssel (id) 1000 können besondere umsatzsteuerliche Sachverhalte kenntlich gemacht werden", pOwner)
        {
        }

        public override int GetRowCount()
        {
            if (Rows == null) return 0;
            return Rows.Count;
        }

        /// <summary>
        /// The list is created lazily on read, so callers get an empty list rather than null.
        /// </summary>
        public VatRows Rows { get { if (mRows == null) { mRows = new VatRows(); } return mRows; } set => mRows = value; }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(VatRow), true);
        }

        public override DateTime GetEndDate()
        {
            return new DateTime();
        }

        public override DateTime GetStartDate()
        {
            return new DateTime();
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToString<VatRows>(Rows);
        }

        /// <summary>
        /// Holds five definitions, with keys 1 to 5 and rates 19, 7, 10.7, 5.5 and 0. Each was made
        /// with the parameterless constructor, so its owner is null. The setter replaces the whole
        /// map, and every lookup below then uses the new one.
        /// </summary>
        private Dictionary<TaxClassification, VatRow> VatDefinitions
        {
            get
            {
                if (mVatDefinitions == null)
                {
                    mVatDefinitions = new Dictionary<TaxClassification, VatRow>
                    {
                        {
                            TaxClassification.Standard, new VatRow
                            {
                            UST_BESCHR="Regelsteuersatz",
                            UST_SATZ=(decimal) 19,
                                UST_SCHLUESSEL=1
                            }
                        },
                        {
                            TaxClassification.Lowered, new VatRow
                            {
                            UST_BESCHR="Ermäßigt",
                            UST_SATZ=(decimal)7,
                            UST_SCHLUESSEL=2
                            }
                        },
                        {
                            TaxClassification.AverageOther, new VatRow
                            {
                                UST_BESCHR="Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle",
                                UST_SATZ=(decimal)10.7,
                                UST_SCHLUESSEL=3
                            }
                        },
                        {
                            TaxClassification.Average, new VatRow
                            {
                                UST_BESCHR="Durchschnittsatz (§24(1)Nr.1 UStG)",
                                UST_SATZ=(decimal)5.5,
                                 UST_SCHLUESSEL=4
                            }
                        },
                        {
                            TaxClassification.NotTaxable, new VatRow
                            {
                                UST_BESCHR="Umsatzsteuerfrei",
                                UST_SATZ=(decimal)0.0,
                                UST_SCHLUESSEL=5
                            }
                        },
                    };
                }
                return mVatDefinitions;
            }
            set => mVatDefinitions = value;
        }

        /// <summary>
        /// Scans the map in a loop. For example, Lowered gives 2, and a class without an entry
        /// gives 0, which matches no defined key.
        /// </summary>
        public int GetIDByType(TaxClassification pType) {

            foreach (KeyValuePair<TaxClassification, VatRow> pair in VatDefinitions)
            {
                if (pair.Key == pType) return pair.Value.UST_SCHLUESSEL;
            }
            return 0;
        }

        /// <summary>
        /// Returns a copy of the definition whose key equals pID, so setting Z_NR on it leaves the
        /// template unchanged. An unknown ID such as 1000 gives a bare row with only the key set, a
        /// null description and a rate of 0.
        /// </summary>
        private VatRow CreateRowByID(int pID)
        {
            foreach (KeyValuePair<TaxClassification, VatRow> pair in VatDefinitions)
            {
                if (pair.Value.UST_SCHLUESSEL == pID) { return new VatRow(pair.Value); }
            }
            return new VatRow() { UST_SCHLUESSEL = pID };
        }


        private VatRow CreateRowByType(TaxClassification pType, decimal pPercentage = 0.0m, string pDefinition = "", int pID = 0)
        {
            var newVatRow = new VatRow { UST_BESCHR = pDefinition, UST_SATZ = pPercentage, UST_SCHLUESSEL = pID };
            if (VatDefinitions.ContainsKey(pType))
            {
                newVatRow = VatDefinitions[pType];
            }
            return new VatRow(newVatRow);
        }

        /// <summary>
        /// Adds a copy of the stored definition row for the type, with Z_NR set to pZID. The other
        /// parameters are not used. A type missing from VatDefinitions throws KeyNotFoundException.
        /// </summary>
        public void Add(TaxClassification pType, long pZID, decimal pPercentage = 0.0m, string pDefintions = "")
        {
            var newVatRow = new VatRow(VatDefinitions[pType]);
            // In the default unchecked context, the cast keeps only the low 32 bits when pZID is
            // outside the int range.
            newVatRow.Z_NR = (int)pZID;
            Add(newVatRow);
        }

        private void Add(VatRow pRow)
        {
            Rows.Add(pRow);
        }

        /// <summary>
        /// Adds at most one row for each key and closing-number pair along this path. For example,
        /// (2, 10) with no matching row adds a copy of the reduced-rate definition with Z_NR 10,
        /// and a second call with the same pair adds nothing. Rows added by the public Add are
        /// matched as well.
        /// </summary>
        public void AddIfNotExists(int ustSchluessel, int zNr)
        {
            if (Get(ustSchluessel, zNr) == null)
            {
                var row = CreateRowByID(ustSchluessel);
                row.Z_NR = zNr;
                this.Add(row);
            }
        }

        /// <summary>
        /// Searches the rows in order and returns the first one where both values are equal, or
        /// null if none is.
        /// </summary>
        private VatRow Get(int ustSchluessel, int zNr)
        {
            foreach (VatRow row in Rows)
            {
                if (row.UST_SCHLUESSEL == ustSchluessel && row.Z_NR == zNr) return row;
            }
            return null;
        }

        /// <summary>
        /// Compares the decimal rate exactly, so 7 or 7.0 gives 2 and 0 gives 5, while 16 gives 0.
        /// The five rates are distinct, so at most one definition can match.
        /// </summary>
        public int GetIDByRate(decimal rate) {

            foreach (KeyValuePair<TaxClassification, VatRow> pair in VatDefinitions)
            {
                if (pair.Value.UST_SATZ==rate) return pair.Value.UST_SCHLUESSEL;
            }
            return 0;
        }
    }
}
