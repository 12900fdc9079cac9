/*
 * Holds the terminal rows of a closing, one StammTerminalRow per terminal, as one export table.
 * The SlaveRows list is created on first access. There is no AddRow, so callers add through Rows.
 * The row count, the column list derived from StammTerminalRow's properties, and the CSV string
 * from ServiceStack's CsvSerializer all read that list. Both date getters return
 * default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Slaves.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Slaves
{
    public class Slaves : AAudiconAKOTable
    {
        /// <summary>
        /// Null until Rows is first read or assigned.
        /// </summary>
        private SlaveRows mRows;

        public Slaves(AIDEADescriptionModel pOwner)
        : base(AudiconTableNames.slaves, "Enthält die Slave-Kassen (Terminals) des Kassenabschlusses. Jede Zeile beinhaltet eine neue Kasse", pOwner)
        {
        }


        /// <summary>
        /// Goes through Rows, so a fresh table reports 0 instead of throwing.
        /// </summary>
        public override int GetRowCount() => Rows.Count;
        public SlaveRows Rows
        {
            get
            {
                if (this.mRows == null)
                {
                    mRows = new SlaveRows();
                }
                return this.mRows;
            }
            // Assigning null is accepted; the next read of Rows replaces it with an empty list.
            set => this.mRows = value;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // The column list depends only on the StammTerminalRow type.
            return GetAllPropertiesByType(typeof(StammTerminalRow));
        }

        public override DateTime GetEndDate()
        {
            // DateTime.MinValue; this table keeps no end date.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // An unset table writes an empty list, since Rows creates one on read.
            return CsvSerializer.SerializeToString(this.Rows);
        }
    }
}
