/*
 * Holds the Stamm_Orte rows of a DSFinV-K export and turns them to and from CSV. Incoming CSV
 * lines become StammOrteRow objects owned by this table. Serialization writes the table header
 * followed by every row in list order. The table carries no dates and no control sum, so those
 * overrides return fixed defaults.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte
{
    public class Stamm_OrteTable : ADSFinVKTable<StammOrteRow>
    {
        /// <summary>
        /// Registers the table name, its German description and the six location column names with
        /// the base table, classed as root data.
        /// </summary>
        public Stamm_OrteTable(AIDEADescriptionModel pOwner) : base("Stamm_Orte", "Enthält die Filial- und Standortinformationen eines Kassenabschlusses", pOwner, new List<String> { "LOC_NAME", "LOC_STRASSE", "LOC_PLZ", "LOC_ORT", "LOC_LAND", "LOC_USTID" }, null, TableClass.RootData)
        {

        }

        #region Override methods

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(StammOrteRow), true);
        }

        public override DateTime GetEndDate()
        {
            // No date range applies, so both start and end are default(DateTime).
            return new DateTime();
        }

        public override DateTime GetStartDate()
        {
            return new DateTime();
        }

        protected override string SerializeToCSVString()
        {
            String lReturnString = "";
            
            // A null Rows list yields just the header.
            if (Rows != null)
            {
                foreach (StammOrteRow lCurrent in this.Rows)
                {
                    lReturnString += this.SerializeRowToCSV(lCurrent);
                }
            }            

            return WriteTableHeader() + lReturnString;
        }

      

        public override decimal GetControlSum()
        { 
            return 0;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            // Every line produces a row, even an empty one, because the line is not checked before
            // parsing.
            StammOrteRow lNew = new StammOrteRow(this);
            lNew.AddCSVLine(pCSVLine);

            AddRow(lNew);
        }

        public bool ContainsAnyRows()
        {
            return Rows != null && Rows.Count > 0;
        }

        #endregion
    }
}
