/*
 * A register master table in which only model and serial number are required. It loads and exports
 * rows like the other master tables, returns default dates and a zero control sum, and finds a
 * single register row by its full three-part key.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen
{
    public class StammKassenTable : ADSFinVKTable<StammKassenRow>
    {
        public StammKassenTable(AIDEADescriptionModel pOwner)
            : base("Stamm_Kassen", "Enthält die Masterkassen des Kassenabschlusses", 
                  pOwner ,  new List<string>() { "KASSE_MODELL",
                                                 "KASSE_SERIENNR"}, null, TableClass.RootData)
        {
        }

        /// <summary>
        /// Columns are taken from StammKassenRow's properties.
        /// </summary>
        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(StammKassenRow), true);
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
                foreach (StammKassenRow transaction in Rows)
                {
                    csv += this.SerializeRowToCSV(transaction);
                }
            }
            // An empty table still yields the header line.
            return this.WriteTableHeader() + csv;
        }

       
        public override decimal GetControlSum()
        {
            // Always zero whatever rows are present.
            return decimal.Zero;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            StammKassenRow row = new StammKassenRow(this);
            row.AddCSVLine(pCSVLine);
            // Resolves to the typed AddRow overload.
            AddRow(row);
        }

        /// <summary>
        /// Unlike GetRowsByForeignKeys it returns only the first row matching all three keys, in
        /// list order. Returns null when nothing matches or Rows is null.
        /// </summary>
        public StammKassenRow GetRowByKeys(string pTransactionZNr, string pTransactionZErstellung, string pTransactionZKasseID)
        {
            if (Rows != null)
            {
                foreach (StammKassenRow row in Rows)
                {
                    // Plain string equality, so a null argument matches only a null key value.
                    if (row.Z_NR == pTransactionZNr
                        && row.Z_ERSTELLUNG == pTransactionZErstellung
                        && row.Z_KASSE_ID == pTransactionZKasseID)
                    {
                        return row;
                    }
                }
            }
            return null;
        }
    }
}
