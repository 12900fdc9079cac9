/*
 * An agency master table. Rows are loaded per CSV line and exported as a header plus quoted rows.
 * Start date, end date and control sum return fixed defaults whatever rows it holds.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen
{
    public class Stamm_AgenturenTable : ADSFinVKTable<AgenturRow>
    {
        /// <summary>
        /// AGENTUR_LAND is a row column but is not listed as required.
        /// </summary>
        public Stamm_AgenturenTable(AIDEADescriptionModel pOwner)
            : base("Stamm_Agenturen", "Agenturen, die in den Kassenabschlüssen vorkommen können", 
                  pOwner,  new List<string>()
                  {
                     "AGENTUR_NAME",
                     "AGENTUR_ID",
                     "AGENTUR_ORT",
                     "AGENTUR_PLZ",
                     "AGENTUR_STNR",
                     "AGENTUR_STRASSE",
                     "AGENTUR_USTID"
                  }, null, TableClass.RootData)
        {
        }

        /// <summary>
        /// Behaves like the base count: null Rows gives 0.
        /// </summary>
        public override int GetRowCount()
        {
            if (Rows == null)
            {
                return 0;
            }

            return Rows.Count;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(AgenturRow), true);
        }

        /// <summary>
        /// Doesn´t have to be implemented (optional)
        /// </summary>
        public override DateTime GetEndDate()
        {
            // new DateTime() equals DateTime.MinValue, the same value StammAbschlussTable returns
            // when it is empty.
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
                foreach (AgenturRow transaction in Rows)
                {
                    csv += this.SerializeRowToCSV(transaction);
                }
            }
            // An empty table still yields the header line.
            return this.WriteTableHeader() + csv;
        }


      
        public override decimal GetControlSum()
        {
            // Always zero; agency rows carry no amount to sum.
            return decimal.Zero;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            AgenturRow row = new AgenturRow(this);
            row.AddCSVLine(pCSVLine);
            // Resolves to the typed AddRow, which creates the list on first use.
            this.AddRow(row);
        }
    }
}
