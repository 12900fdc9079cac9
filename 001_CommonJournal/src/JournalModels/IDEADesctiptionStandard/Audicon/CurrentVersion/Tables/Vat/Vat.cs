/*
 * Builds the tax-rate table used in register closings. Each VatRow pairs an UST_SCHLUESSEL key
 * with a rate, a description and the Z_NR it belongs to. A dictionary, built lazily, maps five
 * TaxrateType values to template rows with keys 1 to 5, at 19, 7, 10.7, 5.5 and 0 percent. Public
 * methods look up a key by type or rate, or add copies of the templates to Rows. AddIfNotExists
 * skips a key and Z_NR pair that is already present, but the typed Add does not.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Vat
{
    public class Vat : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        /// <summary>
        /// Backing list for Rows; null until Rows is first read or assigned.
        /// </summary>
        private VatRows mRows;
        public Vat(AIDEADescriptionModel pOwner) : base(AudiconTableNames.vat, "Die verwendeten Steuersätze innerhalb der Kassenabschlüsse. Ab dem USt-Schlüssel (id) 1000 können besondere umsatzsteuerliche Sachverhalte kenntlich gemacht werden", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The getter replaces a null list with a new empty VatRows, so the lookup in Get and every
        /// add work on a real list.
        /// </summary>
        public VatRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new VatRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            } 
        }
 
        /// <summary>
        /// Holds the templates once built; it stays null until VatDefinitions is first read.
        /// </summary>
        private Dictionary<TaxrateType, VatRow> mVat_definitions;

        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotImplementedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotImplementedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotImplementedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotImplementedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Templates leave this dictionary only as copies made through the VatRow copy constructor.
        /// So setting Z_NR on an added row never changes a template, and every template keeps Z_NR
        /// 0 and a null Z_KASSE_ID.
        /// </summary>
        private Dictionary<TaxrateType, VatRow> VatDefinitions {
            get
            {
                // Built on first access per table instance; assigning null through the setter
                // makes the next read rebuild the five defaults.
                if (mVat_definitions == null)
                {
                    //hard coded
                    mVat_definitions= new Dictionary<TaxrateType, VatRow>()
                    {
                        { TaxrateType.Standard, new VatRow(){ UST_BESCHR="Regelsteuersatz", UST_SATZ=19, UST_SCHLUESSEL = 1 } },
                        { TaxrateType.Lowered1, new VatRow(){ UST_BESCHR="Ermäßigt", UST_SATZ=7, UST_SCHLUESSEL = 2 } },
                        { TaxrateType.Special1, new VatRow(){ UST_BESCHR="Durchschnittsatz (§24(1)Nr.1 UStG) übrige Fälle", UST_SATZ=10.7M, UST_SCHLUESSEL = 3 } },
                        { TaxrateType.Special2, new VatRow(){ UST_BESCHR="Durchschnittsatz (§24(1)Nr.1 UStG)", UST_SATZ=5.5M, UST_SCHLUESSEL = 4 } },
                        { TaxrateType.Taxfree, new VatRow(){ UST_BESCHR="Umsatzsteuerfrei", UST_SATZ=0, UST_SCHLUESSEL = 5 } },
                    };
                }
                return mVat_definitions;
            }
            set
            {
                mVat_definitions = value;
            }
        }

        /// <summary>
        /// Walks the entries instead of indexing the dictionary, so an unknown type returns 0
        /// instead of throwing; for example, TaxrateType.Lowered1 gives 2.
        /// </summary>
        public int GetIDByType(TaxrateType pType)
        {
            foreach (var item in VatDefinitions)
            {
                if (item.Key == pType)
                {
                    return item.Value.UST_SCHLUESSEL;
                }
            }
            // None of the built-in keys is 0, so 0 signals that no template exists for the type.
            return 0;
        }

        /// <summary>
        /// Copies the first template whose key equals pID. An unknown id such as 1000 instead gives
        /// a bare row with only UST_SCHLUESSEL set, rate 0 and a null description.
        /// </summary>
        private VatRow CreateRowByID(int pID)
        {
            foreach (var item in VatDefinitions)
            {
                if (item.Value.UST_SCHLUESSEL == pID)
                {
                    return new VatRow(item.Value);
                }
            }

            //create a new type
            return new VatRow()
            {
                UST_SCHLUESSEL = pID,
            };
        }

        /// <summary>
        /// The optional arguments only shape the row for a type missing from VatDefinitions. For a
        /// known type that row is discarded and a copy of the template is returned instead.
        /// </summary>
        private VatRow CreateRowByType(TaxrateType pType, decimal pPercentage = 0, string pDefinition = "", int pID = 0)
        {
            VatRow lNew = new VatRow()
            {
                UST_BESCHR = pDefinition,
                UST_SATZ = pPercentage,
                UST_SCHLUESSEL = pID,
            };

            if (VatDefinitions.ContainsKey(pType))
            {
                lNew = VatDefinitions[pType];
            }

            return new VatRow(lNew);
        }

        /// <summary>
        /// Adds a copy of the definition with Z_NR set to pZID, and ignores pPercentage and
        /// pDefintions. An undefined type throws KeyNotFoundException.
        /// </summary>
        public void Add(TaxrateType pType, long pZID, decimal pPercentage = 0, string pDefintions = "")
        {
            //get the type
            VatRow lNew = new VatRow(VatDefinitions[pType]);
            // The narrowing cast keeps only the low 32 bits in an unchecked context, so a pZID
            // above int.MaxValue wraps; for example, 2147483648 becomes -2147483648.
            lNew.Z_NR = (int)pZID;
            // Calls the private overload, which appends without looking for an existing row with
            // the same key and Z_NR.
            Add(lNew);

        }

        private void Add(VatRow pRow)
        {
            Rows.Add(pRow);
        }

        /// <summary>
        /// Takes UST_SCHLUESSEL and Z_NR as the identity of a row. For example, with a row (key 1,
        /// Z_NR 7) present, AddIfNotExists(1, 7) does nothing, while AddIfNotExists(1, 8) adds a
        /// copy of the 19 percent template with Z_NR 8.
        /// </summary>
        public void AddIfNotExists(int ustSchluessel, int zNr)
        {
            var lRow = Get(ustSchluessel, zNr);
            if (lRow == null)
            {
                var lNew = CreateRowByID(ustSchluessel);
                lNew.Z_NR = zNr;
                Add(lNew);
            }

        }

        /// <summary>
        /// Linear scan that returns the first matching row, or null; its cost grows with
        /// Rows.Count.
        /// </summary>
        private VatRow Get(int ustSchluessel, int zNr)
        {
            foreach (var item in Rows)
            {
                if (item.UST_SCHLUESSEL == ustSchluessel && item.Z_NR == zNr)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the templates, not Rows. Decimal equality ignores scale, so 19.00M matches
        /// key 1, while 19.5 matches nothing and yields 0.
        /// </summary>
        public int GetIDByRate(decimal rate)
        {
            foreach (var item in VatDefinitions)
            {
                if (item.Value.UST_SATZ == rate)
                {
                    return item.Value.UST_SCHLUESSEL;
                }
            }
            return 0;
        }
    }

    public class VatRow : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionRow
    {

        public VatRow()
        {

        }
        /// <summary>
        /// Copies all five properties one by one, so pOther must not be null, and a property added
        /// to VatRow also needs a line here, or copies lose it.
        /// </summary>
        public VatRow(VatRow pOther)
        {
            UST_BESCHR = pOther.UST_BESCHR;
            UST_SATZ = pOther.UST_SATZ;
            Z_KASSE_ID = pOther.Z_KASSE_ID;
            Z_NR = pOther.Z_NR;
            UST_SCHLUESSEL = pOther.UST_SCHLUESSEL;        
        }
        public int UST_SCHLUESSEL { get; set; }
        public decimal UST_SATZ { get; set; }
        public string UST_BESCHR { get; set; }
        public string Z_KASSE_ID { get; set; }
        public int Z_NR { get; set; }
    }

    public class VatRows : System.Collections.Generic.List<Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Vat.VatRow>
    {
    }
}
