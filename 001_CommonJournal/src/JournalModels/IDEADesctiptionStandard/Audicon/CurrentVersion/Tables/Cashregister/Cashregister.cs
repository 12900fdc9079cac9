/*
 * Keeps cash-register rows for one data model in a lazily created typed list that is filled
 * through AddRow. The table passes an empty description to the base, so ToString shows only the
 * name line. Rows hides the base Rows property. Column lookup, dates and CSV serialisation throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cashregister
{
   public class Cashregister : AAudiconAKOTable
    {
        public Cashregister(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.cashregister, "", pOwner)
        {
        }

        private CashregisterRows mRows;

        /// <summary>
        /// Assigning null is allowed; the next read replaces it with an empty list.
        /// </summary>
        public new CashregisterRows Rows
        {
            get
            {
                if (mRows == null) mRows = new CashregisterRows();
                return mRows;
            }
            set { mRows = value; }
        }

        public override int GetRowCount()
        {
            return Rows.Count;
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
        /// Appends as given; no lookup merges rows, unlike the accumulating Add of the
        /// business-case and currency tables.
        /// </summary>
        public void AddRow(CashregisterRow cashregister)
        {
            Rows.Add(cashregister);
        }
    }
}
