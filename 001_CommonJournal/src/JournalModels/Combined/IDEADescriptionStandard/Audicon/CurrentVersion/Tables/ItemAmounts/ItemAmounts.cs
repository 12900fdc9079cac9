/*
 * Keeps item amount rows in a lazily created list that the count, the CSV export and the exported
 * columns all read. The class offers no add method, so callers fill Rows directly. The start and
 * end dates stay default(DateTime) because the rows hold no date.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts
{
    public class ItemAmounts : AAudiconAKOTable
    {
        public ItemAmounts(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.itemamounts, "Gruppiert die Artikelpreise nach Steuerschlüsseln", pOwner)
        { }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        #region Rows
        private ItemamountRows mRows;
        public ItemamountRows Rows
        {
            get
            {
                // Reading Rows never yields null; a list set to null is replaced by an empty one.
                if (mRows == null)
                    mRows = new ItemamountRows();
                return mRows;
            }
            set { mRows = value; }
        }
        #endregion

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // Columns come from ItemAmountRow, the element type of ItemamountRows.
            return GetAllPropertiesByType(typeof(ItemAmountRow), true);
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
            return CsvSerializer.SerializeToString(Rows);
        }
    }
}
