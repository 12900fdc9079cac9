/*
 * Collects cashpoint-closing rows in a lazily created list that callers fill with AddRow, and the
 * rows stay in insertion order. The new Rows property hides the base Rows, so this list is
 * reachable only through a CashpointClosingTable reference. Column lookup, dates and CSV
 * serialisation throw NotSupportedException, so WriteCSV cannot produce a file for this table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing
{
    public class CashpointClosingTable : AAudiconAKOTable
    {
        public CashpointClosingTable(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.CashpointClosing, "Jede Zeile beschreibt einen Kassenabschluss", pOwner)
        {
        }

        private CashpointClosingRows mRows;

        public new CashpointClosingRows Rows
        {
            get
            {
                if (mRows == null) mRows = new CashpointClosingRows();
                return mRows;
            }
            set { mRows = value; }
        }

        /// <summary>
        /// Rows recreates an empty list whenever it is unset, so a new or cleared table reports 0.
        /// </summary>
        public override int GetRowCount()
        {
            int res = 0;
            if (Rows != null)
            {
                res = Rows.Count;
            }
            return res;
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
        /// Appends without checks, so duplicate or null rows are stored as given.
        /// </summary>
        public void AddRow(CashpointClosingRow cpc)
        {
            Rows.Add(cpc);
        }
    }
}
