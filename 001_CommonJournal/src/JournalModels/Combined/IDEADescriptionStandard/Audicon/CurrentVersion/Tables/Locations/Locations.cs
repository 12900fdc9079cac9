/*
 * Holds the location rows of a closing as one export table, stored as StammOrteRow entries in a
 * LocationRows list. The list is created on first access. This class has no AddRow, so callers add
 * through the Rows property. The row count and the CSV string, written by ServiceStack's
 * CsvSerializer, both read Rows. Columns are derived from the StammOrteRow type. Both date getters
 * return default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Locations.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Locations
{
    public class Locations : AAudiconAKOTable
    {
        /// <summary>
        /// Null until Rows is first read or assigned.
        /// </summary>
        private LocationRows mRows;

        public Locations(AIDEADescriptionModel pOwner)
            : base(AudiconTableNames.locations, "Enthält die Filial- und Standortinformationen eines Kassenabschlusses", pOwner)
        {
        }

        /// <summary>
        /// Never throws on a fresh table: Rows creates the empty list first.
        /// </summary>
        public override int GetRowCount() => Rows.Count;
        public LocationRows Rows
        {
            get
            {
                if (this.mRows == null)
                {
                    mRows = new LocationRows();
                }
                return this.mRows;
            }
            // Assigning null is allowed; the next read of Rows replaces it with an empty list.
            set => this.mRows = value;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // The column list follows the StammOrteRow type, whatever rows are present.
            return GetAllPropertiesByType(typeof(StammOrteRow));
        }

        public override DateTime GetEndDate()
        {
            // DateTime.MinValue; this table carries no end date.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // Serializes the list from Rows, so an unset table writes an empty list.
            return CsvSerializer.SerializeToString(this.Rows);
        }
    }
}
