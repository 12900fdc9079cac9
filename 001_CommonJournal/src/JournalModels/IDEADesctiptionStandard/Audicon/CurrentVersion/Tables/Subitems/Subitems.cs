/*
 * Defines the table that lists the sub-positions of a transaction line. Each SubItemRow carries
 * Z_KASSE_ID, Z_NR, SEQNUMMER and POS_ZEILE as its position fields. It also holds an article
 * number, GTIN, name, decimal quantity and factor, a unit, a goods-group id and name, and four
 * UST_* base-price amounts. Subitems keeps these rows in a lazily created list and counts them
 * through GetRowCount.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Subitems
{
    public class SubItemRow : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionRow
    {
        public string Z_KASSE_ID { get; set; }
        /// <summary>
        /// Z_NR, SEQNUMMER and POS_ZEILE are non-nullable ints, so a field the filler never set
        /// reads as 0 rather than as missing.
        /// </summary>
        public int Z_NR { get; set; }
        public int SEQNUMMER { get; set; }
        public int POS_ZEILE { get; set; }
        public string ART_NR { get; set; }
        public string GTIN { get; set; }
        public string NAME { get; set; }
        /// <summary>
        /// MENGE and FAKTOR are decimal, so fractional quantities keep exact decimal digits; no
        /// property here relates them to the price fields.
        /// </summary>
        public decimal MENGE { get; set; }
        public decimal FAKTOR { get; set; }
        public string EINHEIT { get; set; }
        public int WARENGR_ID { get; set; }
        public string WARENGR { get; set; }
        /// <summary>
        /// Each of the four UST_* amounts is set independently, and no property derives one from
        /// the others.
        /// </summary>
        public decimal UST_SCHL_BASISPREIS { get; set; }
        public decimal UST_BR_BASISPREIS { get; set; }
        public decimal UST_NE_BASISPREIS { get; set; }
        public decimal UST_BASISPREIS { get; set; }
    }

    public class SubItemRows : System.Collections.Generic.List<Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Subitems.SubItemRow>
    {
    }

    public class Subitems : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        public Subitems(AIDEADescriptionModel pOwner) : base(AudiconTableNames.subitems, "Auflistung aller Unterpositiokn zu einer Position", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The getter creates an empty SubItemRows when the backing list is null, so it never
        /// returns null; unlike Transactions and TransactionsVat, this table has no AddRow, so rows
        /// go in through this list.
        /// </summary>
        public SubItemRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new SubItemRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            }
        }
  
        /// <summary>
        /// Null until Rows is first read or assigned.
        /// </summary>
        private SubItemRows mRows;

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
    }
}
