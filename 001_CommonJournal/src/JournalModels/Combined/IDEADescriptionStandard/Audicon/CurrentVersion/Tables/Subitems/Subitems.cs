/*
 * Holds the sub-positions of transaction lines as one export table, using SubItemRow entries in a
 * SubItemRows list. The list is created on first access. There is no AddRow, so callers add
 * through Rows. The row count, the column list taken from SubItemRow's properties, and the
 * ServiceStack CSV output all read the same list. No date range is kept, so both date getters
 * return default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Subitems.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Subitems
{
    public class Subitems : AAudiconAKOTable
    {
        /// <summary>
        /// Null until Rows is first read or assigned.
        /// </summary>
        private SubItemRows mRows;

        public Subitems(AIDEADescriptionModel pOwner)
            : base(AudiconTableNames.subitems, "Auflistung aller Unterpositiokn zu einer Position", pOwner)
        {
        }

        public override int GetRowCount()
        {
            // Reading Rows creates the empty list if needed, so the count is 0 on a fresh table.
            return Rows.Count;
        }

        public SubItemRows Rows
        {
            get
            {
                if (this.mRows == null)
                {
                    mRows = new SubItemRows();
                }
                return this.mRows;
            }
            // Null may be assigned; the getter replaces it with an empty list on its next read.
            set
            {
                this.mRows = value;
            }
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // Columns depend on the SubItemRow type, not on the stored rows.
            return GetAllPropertiesByType(typeof(SubItemRow));
        }

        public override DateTime GetEndDate()
        {
            // DateTime.MinValue; no end date is tracked for this table.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // Serializes whatever Rows returns, so an unfilled table writes an empty list.
            return CsvSerializer.SerializeToString(Rows);
        }

        
    }
}
