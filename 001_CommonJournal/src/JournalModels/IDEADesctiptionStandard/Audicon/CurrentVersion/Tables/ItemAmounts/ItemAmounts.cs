/*
 * Stores item-amount rows in a lazily created typed list and reports their count. The class only
 * stores rows and does no grouping by tax key, so any grouping must happen before rows are added.
 * There is no add method, so rows go in through Rows directly. Rows hides the base Rows property.
 * Column lookup, dates and CSV serialisation throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts
{
    public class ItemAmounts : AAudiconAKOTable
    {
        public ItemAmounts(AIDEADescriptionModel pOwner) : 
            base(
            AudiconTableNames.itemamounts, 
            "Gruppiert die Artikelpreise nach Steuerschlüsseln", 
            pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        private ItemamountRows mRows;

        /// <summary>
        /// Reading Rows on a fresh table creates the list, so GetRowCount returns 0 rather than
        /// throwing.
        /// </summary>
        public new ItemamountRows Rows
        {
            get
            {
                if (mRows == null) mRows = new ItemamountRows();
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
    }
}
