/*
 * Holds one row per cashpoint closing and reports the date range of the table from the DateTime
 * values of its rows. AddRow appends a row and, by default, numbers it with a Z_NR taken from the
 * current count. The lazily created Rows list feeds the count, the CSV text and both dates.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing
{
    public class CashpointClosingTable : AAudiconAKOTable
    {
        public CashpointClosingTable(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.CashpointClosing, "Jede Zeile beschreibt einen Kassenabschluss", pOwner)
        { }

        #region Rows
        private CashpointClosingRows mRows;
        public CashpointClosingRows Rows
        {
            get
            {
                // A null list, including one set through Rows, is replaced by an empty one on the
                // next read.
                if (mRows == null)
                    mRows = new CashpointClosingRows();
                return mRows;
            }
            set { mRows = value; }
        }
        #endregion

        public override int GetRowCount()
        {
            int result = 0;
            if (Rows != null)
                result = Rows.Count;
            return result;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(CashpointClosingRow), true);
        }

        public override DateTime GetEndDate()
        {
            // The newest DateTime is the end; an empty table gives DateTime.MinValue.
            var vRow = Rows.OrderByDescending(p => p.DateTime).FirstOrDefault();
            if (vRow != null)
                return vRow.DateTime;
            return DateTime.MinValue;
        }

        public override DateTime GetStartDate()
        {
            // The oldest DateTime is the start. Rows filled only through SetByDateTime keep
            // DateTime at default(DateTime) and would come first.
            var vRow = Rows.OrderBy(p => p.DateTime).FirstOrDefault();
            if (vRow != null)
                return vRow.DateTime;
            return DateTime.MinValue;
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToString(Rows);
        }

        public override void AddCSVLine(string pCSVLine)
        {
            throw new NotImplementedException();
        }

        public void AddRow(CashpointClosingRow pRow, bool pGenerateUniqueID = true)
        {
            // Numbering follows the count before the add, so with three rows the new row gets Z_NR
            // 4. Pass false to keep a Z_NR the caller already set.
            if (pGenerateUniqueID)
                pRow.Z_NR = Rows.Count + 1;
            Rows.Add(pRow);
        }
    }
}
