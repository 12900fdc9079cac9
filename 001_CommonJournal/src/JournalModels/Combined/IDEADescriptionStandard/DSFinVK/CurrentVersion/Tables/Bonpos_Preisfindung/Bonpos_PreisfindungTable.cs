/*
 * Holds Bonpos_Preisfindung rows, which describe how a position price was formed, reading them
 * from CSV lines and writing them back with a header. Unlike the other receipt tables here, it
 * reports an unbounded date range. Its control sum is the plain total of PF_BRUTTO.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;


namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung
{
    public class Bonpos_PreisfindungTable : ADSFinVKTable<PreisFindungRow>
    {
        #region Constructor



        public Bonpos_PreisfindungTable(AIDEADescriptionModel pOwner) : base(
            "Bonpos_Preisfindung", 
            "In dieser Tabelle werden Datailangabewn zu Enstehung des Preises abgelegt.",
            pOwner,
            new List<string>()
            {
                "POS_ZEILE",
                "TYP",
                "UST_SCHLUESSEL",
                "PF_BRUTTO",
                "PF_NETTO",
                "PF_UST"
            },
            null,
            TableClass.TransactionDetails)
        {
            // BON_ID is registered through AddKeyAttribute and is not in the column list above.
            AddKeyAttribute("BON_ID");
        }
        #endregion

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(PreisFindungRow), true);
        }

        /// <summary>
        /// Returns MaxValue, and GetStartDate returns MinValue, so the range spans every date
        /// instead of throwing.
        /// </summary>
        public override DateTime GetEndDate()
        {
            return DateTime.MaxValue;
        }

        /// <summary>
        /// PF_BRUTTO is already a decimal, so no conversion can fail here. Rows with PF_BRUTTO 1.15
        /// and -1.15 total 0, and a null Rows also gives 0.
        /// </summary>
        public override decimal GetControlSum()
        {
            var tAmount = new decimal();
            if (Rows != null)
            {
                foreach (PreisFindungRow tRow in Rows)
                {
                    tAmount += tRow.PF_BRUTTO;
                }
            }
            return tAmount;
        }

        public override DateTime GetStartDate()
        {
            return DateTime.MinValue;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            var tRow = new PreisFindungRow(this);

            // Parsing comes before AddRow, so a line whose parse throws is never added.
            tRow.AddCSVLine(pCSVLine);

            AddRow(tRow);
        }

        protected override string SerializeToCSVString()
        {
            var tEntries = "";
            if (Rows != null)
            {
                foreach (PreisFindungRow tRow in Rows)
                {
                    tEntries += SerializeRowToCSV(tRow);
                }
            }

            return WriteTableHeader() + tEntries;
        }

    }
}
