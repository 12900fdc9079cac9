/*
 * Table of allocation-group rows exported as CSV. Rows live in a lazily created list. The
 * exportable columns are read by reflection from the row type, and ServiceStack's CsvSerializer
 * turns the whole row list into the CSV text.
 */
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups
{
    /// <summary>
    ///     Tabelle der Abrechnungskreise
    /// </summary>
    public class Allocation_groups : AAudiconAKOTable
    {
        private Rows.AllocationGroupRows mRows;

        public Allocation_groups(AIDEADescriptionModel pOwner) : base(AudiconTableNames.alocation_groups,
            "Enthält die Abrechungskreise, die innerhalb einer Transaction aufgetreten sein können. Die Zuordnung geschieht über cash_point_closing_numbewr und sequence_number. Eine Transaktion kann mehrere Abrechungskklreise beinhalten, jeder Abrechungskreis wird als eigene Zeile dargestellt",
            pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }
        public Rows.AllocationGroupRows Rows
        {
            // Created on first access, so Rows and GetRowCount never see null even when nothing
            // was added; assigning null makes the next read start a fresh empty list.
            get { return mRows ?? (mRows = new Rows.AllocationGroupRows()); }
            set { mRows = value; }
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(Rows.AllocationGroupRow));
        }

        /// <summary>
        /// No period is derived from the rows; start and end both report the default DateTime
        /// value.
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
    }
}
