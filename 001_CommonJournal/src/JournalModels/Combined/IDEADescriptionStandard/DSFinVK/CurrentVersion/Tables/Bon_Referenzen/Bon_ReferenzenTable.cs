/*
 * Holds Bon_Referenzen rows, which reference other receipts or positions, and moves them in and
 * out as CSV through the ADSFinVKTable base. Rows enter one CSV line at a time through AddCSVLine.
 * They leave as a header plus one serialized line per row. The table gives no date range, and its
 * control sum is zero.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;



namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen
{
    public class Bon_ReferenzenTable : ADSFinVKTable<BonReferenzRow>
    {


        public Bon_ReferenzenTable(AIDEADescriptionModel pOwner) : base("Bon_Referenzen", "Referenz von einer Position oder gesamten Belegs auf andere Belege oder einzelne Positionen in DSFinV-K", pOwner, null, null, TableClass.Transaction)
        {

        }




        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // BonReferenzRow declares no properties of its own, so the exportable columns depend
            // only on what it inherits.
            return GetAllPropertiesByType(typeof(BonReferenzRow), true);
        }

        /// <summary>
        /// Both date getters throw, so callers must not ask this table for a date range.
        /// </summary>
        public override DateTime GetEndDate()
        {
            throw new NotSupportedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotSupportedException();
        }

        public override decimal GetControlSum()
        {
            return 0;
        }

        protected override string SerializeToCSVString()
        {
            var tEntries = "";
            if (Rows != null)
            {
                foreach (BonReferenzRow tRow in Rows)
                {
                    tEntries += SerializeRowToCSV(tRow);
                }
            }

            // When Rows is null, only the header is written.
            return WriteTableHeader() + tEntries;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            var tReferenzenRow = new BonReferenzRow(this);

            // The row parses the line before AddRow runs, so a line that throws here is never
            // added.
            tReferenzenRow.AddCSVLine(pCSVLine);

            AddRow(tReferenzenRow);
        }
    }
}
