/*
 * A terminal master table in which every terminal column is required. Rows are loaded per CSV line
 * and exported as a header plus quoted rows. Dates and control sum return fixed defaults.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals.Rows;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals
{
    public class StammTerminalsTable : ADSFinVKTable<StammTerminalRow>
    {
        public StammTerminalsTable(AIDEADescriptionModel pOwner)
            : base("Stamm_Terminals", "Enthält die Slave-Kassen (Terminals) des Kassenabschlusses. Jede Zeile beinhaltet eine neue Kasse", 
                  pOwner, new List<string>()
                  {
                     "TERMINAL_ID",
                     "TERMINAL_BRAND",
                     "TERMINAL_MODELL",
                     "TERMINAL_SERIENNR",
                     "TERMINAL_SW_BRAND",
                     "TERMINAL_SW_VERSION",
                  }, null, TableClass.RootData)
        {
        }

        /// <summary>
        /// Null Rows gives 0, otherwise the count of stored rows.
        /// </summary>
        public override int GetRowCount()
        {
            if (Rows != null)
            {
                return Rows.Count;
            }

            return 0;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(StammTerminalRow), true);
        }

        /// <summary>
        /// Doesn´t have to be implemented (optional)
        /// </summary>
        public override DateTime GetEndDate()
        {
            // Same value as DateTime.MinValue.
            return new DateTime();
        }

        /// <summary>
        /// Doesn´t have to be implemented (optional)
        /// </summary>
        public override DateTime GetStartDate()
        {
            return new DateTime();
        }
        protected override string SerializeToCSVString()
        {
            string csv = "";
            if (Rows != null)
            {
                foreach (StammTerminalRow transaction in Rows)
                {
                    csv += this.SerializeRowToCSV(transaction);
                }
            }
            // An empty table still yields the header line.
            return this.WriteTableHeader() + csv;
        }

      

        public override decimal GetControlSum()
        {
            // Always zero; terminal rows carry no amount.
            return decimal.Zero;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            StammTerminalRow row = new StammTerminalRow(this);
            row.AddCSVLine(pCSVLine);
            // Resolves to the typed AddRow, which creates the list on first use.
            AddRow(row);
        }
    }
}
