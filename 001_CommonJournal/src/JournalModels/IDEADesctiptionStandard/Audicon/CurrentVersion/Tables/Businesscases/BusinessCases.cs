/*
 * Accumulates business-case totals per case name, case type and closing number Z_NR, so repeated
 * postings of the same case in one closing add up in a single row. The public Add looks for a
 * matching row with the linear search in Get. It then either raises that row's gross and net
 * amounts or appends a new row through the private Add overload. Rows is created lazily and hides
 * the base Rows property. Column lookup, dates and CSV serialisation throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Businesscases
{
    public class Businesscases : AAudiconAKOTable
    {
        public Businesscases(AIDEADescriptionModel pOwner) : 
            base(AudiconTableNames.businesscases, "Enthält die Geschäftsvorfälle, qualifiziert nach Art und Summe", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        private BusinessCasesRows mRows;

        public new BusinessCasesRows Rows
        {
            get
            {
                if (mRows == null) mRows = new BusinessCasesRows();
                return mRows;
            }
            set { mRows = value; }
        }


        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotSupportedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotSupportedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotSupportedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotSupportedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Example: Add(t, "A", 10, 8.40, 5) then Add(t, "A", 5, 4.20, 5) leaves one row with
        /// UMS_BRUTTO 15 and UMS_NETTO 12.60, while the same call with Z_NR 6 adds a second row.
        /// New rows keep AGENTUR_ID, UST_SCHLUESSEL, UST and Z_KASSE_ID at their defaults.
        /// </summary>
        public void Add(GVTyp pBCType, string pBCTypeNAme, decimal pGrossAmount, decimal pNetAmount, long pBelongsToZID)
        {
            var row = Get(pBCTypeNAme,pBCTypeNAme, pBelongsToZID, pBCType);
            if (row != null)
            {
                row.UMS_BRUTTO += pGrossAmount;
                row.UMS_NETTO += pNetAmount;

                return;
            }

            var newRow = new BusinesscaseRow()
                {
                    GV_NAME = pBCTypeNAme,
                    GV_TYP = pBCType,
                    UMS_BRUTTO = pGrossAmount,
                    UMS_NETTO = pNetAmount,
                    Z_NR = pBelongsToZID

                };
            Add(newRow);
        }

        private void Add(BusinesscaseRow pRow)
        {
            Rows.Add(pRow);
        }

        /// <summary>
        /// Returns the first row whose GV_NAME (case-sensitive string equality), GV_TYP and Z_NR
        /// all equal the inputs, or null when none does, as on an empty list.
        /// </summary>
        private BusinesscaseRow Get(string gvname, string s, long zNr, GVTyp gvtyp)
        {
            foreach (var row in Rows)
            {
                
                if (row.GV_NAME == gvname && row.GV_TYP == gvtyp && row.Z_NR == zNr)
                {
                    

                    return row;
                }

            }
            return null;
        }
    }
}
