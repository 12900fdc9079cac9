/*
 * Keeps CashregisterRow rows that AddRow appends unchanged, in a list created on first read of
 * Rows. The count, the CSV text and the exported columns all come from that list. The start and
 * end dates stay default(DateTime) because the rows hold no date.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister
{
    public class Cashregister : AAudiconAKOTable
    {
        public Cashregister(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.cashregister, "Enthält die Masterkassen des Kassenabschlusses", pOwner)
        { }

        #region Rows
        private CashregisterRows mRows;
        public CashregisterRows Rows
        {
            get
            {
                // A null list, including one set through Rows, is replaced by an empty one on the
                // next read.
                if (mRows == null)
                    mRows = new CashregisterRows();
                return mRows;
            }
            set { mRows = value; }
        }
        #endregion

        public override void AddCSVLine(string pCSVLine)
        {
            throw new NotImplementedException();
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        #region Rows
        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(CashregisterRow), true);
        }

        public override DateTime GetEndDate()
        {
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // ServiceStack.Text writes the public properties of the rows as CSV text.
            return CsvSerializer.SerializeToString(Rows);
        }

        public void AddRow(CashregisterRow cashregister)
        {
            // Unlike CashpointClosingTable.AddRow, this assigns no Z_NR; the caller's value is
            // kept as is.
            Rows.Add(cashregister);
        }
        #endregion
    }
}
