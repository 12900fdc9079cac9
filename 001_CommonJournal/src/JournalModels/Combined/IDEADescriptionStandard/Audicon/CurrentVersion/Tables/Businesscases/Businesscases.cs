/*
 * Collects business-case totals keyed by name, type and Z_NR and exports them as CSV. Add either
 * folds new amounts into an existing row with the same three keys or appends a new row. When rows
 * are only added through it, each key combination therefore appears at most once. Rows is created
 * lazily, columns come from BusinesscaseRow by reflection, and the serializer writes the current
 * list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Businesscases.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Businesscases
{
    /// <summary>
    ///     Tabelle der Geschäftsvorfälle
    /// </summary>
    public class Businesscases : AAudiconAKOTable
    {
        private Rows.BusinessCasesRows mRows;

        public Businesscases(AIDEADescriptionModel pOwner) : base(AudiconTableNames.businesscases,
            "Enthält die Geschäftsvorfälle, qualifiziert nach Art und Summe", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }
        public Rows.BusinessCasesRows Rows
        {
            get { return mRows ?? (mRows = new Rows.BusinessCasesRows()); }
            set { mRows = value; }
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(BusinesscaseRow));
        }

        /// <summary>
        /// Returns the default DateTime for both ends; no period is taken from the rows.
        /// </summary>
        public override System.DateTime GetEndDate()
        {
            return new System.DateTime();
        }

        public override System.DateTime GetStartDate()
        {
            return new System.DateTime();
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToString(Rows);
        }

        /// <summary>
        /// Example: Add(t, "Sale", 119, 100, 5) followed by Add(t, "Sale", 11.9, 10, 5) leaves one
        /// row with UMS_BRUTTO 130.9 and UMS_NETTO 110. A different name, type or Z_NR adds a
        /// second row instead. Columns not set here keep their defaults.
        /// </summary>
        public void Add(GVTyp pBCType, string pBCTypeNAme,  decimal pGrossAmount, decimal pNetAmount,long pBelongsToZID)
        {
            var existingRow = Get(pBCTypeNAme, pBCTypeNAme, pBelongsToZID, pBCType);
            if (existingRow != null)
            {
                existingRow.UMS_BRUTTO += pGrossAmount;
                existingRow.UMS_NETTO += pNetAmount;
                return;
            }

            var row = new BusinesscaseRow(this)
            {
                GV_NAME = pBCTypeNAme,
                GV_TYP = pBCType,
                UMS_BRUTTO = pGrossAmount,
                UMS_NETTO = pNetAmount,
                Z_NR = pBelongsToZID
            };

            Add(row);
        }

        private void Add(BusinesscaseRow pRow)
        {
            Rows.Add(pRow);
        }

        private BusinesscaseRow Get(string gvname, string s, long zNr, GVTyp gvtyp)
        {
            // Linear scan that returns the first match; names are compared with ordinal,
            // case-sensitive string equality.
            foreach (var businesscaseRow in Rows)
            {
                if (businesscaseRow.GV_NAME == gvname && businesscaseRow.GV_TYP == gvtyp && businesscaseRow.Z_NR == zNr)
                {
                    return businesscaseRow;
                }
            }

            return null;
        }
    }
}
