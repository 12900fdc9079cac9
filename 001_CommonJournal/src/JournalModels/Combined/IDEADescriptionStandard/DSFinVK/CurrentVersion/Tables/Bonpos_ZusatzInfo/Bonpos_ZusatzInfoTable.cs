/*
 * Holds Bonpos_Zusatzinfo rows with details about the parts of a position, such as assembled
 * goods, and moves them between CSV lines and a CSV text that starts with a header. The fourteen
 * names passed to the base match the row's properties one for one. The table reports a control sum
 * of zero, a row count that tolerates a missing row list, and no date range.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CsvHelper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;



namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo
{
    public class Bonpos_ZusatzInfoTable : ADSFinVKTable<ZusatzInfoRow>
    {

        public Bonpos_ZusatzInfoTable(AIDEADescriptionModel pOwner)
            : base("Bonpos_Zusatzinfo", "Gibt Details über z. B. Warenzusammenstellungen", pOwner, new List<string>()
            {
                "BON_ID",
                "POS_ZEILE",
                "ZI_ART_NR",
                "ZI_GTIN",
                "ZI_NAME",
                "ZI_WARENGR_ID",
                "ZI_WARENGR",
                "ZI_MENGE",
                "ZI_FAKTOR",
                "ZI_EINHEIT",
                "ZI_UST_SCHLUESSSEL",
                "ZI_BASISPREIS_BRUTTO",
                "ZI_BASISPREIS_NETTO",
                "ZI_BASISPREIS_USt"
            }, null, TableClass.TransactionDetails)
        {
        }

        /// <summary>
        /// Returns 0 whatever the rows contain.
        /// </summary>
        public override decimal GetControlSum()
        {
            return 0;
        }

        /// <summary>
        /// A null Rows counts as 0 rows instead of failing.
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
            return GetAllPropertiesByType(typeof(ZusatzInfoRow), true);
        }

        /// <summary>
        /// Both date getters throw NotSupportedException, so callers must not request a date range
        /// here.
        /// </summary>
        public override DateTime GetEndDate()
        {
            throw new NotSupportedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotSupportedException();
        }

        protected override string SerializeToCSVString()
        {
            var tEntries = "";
            if (Rows != null)
            {
                foreach (ZusatzInfoRow tRow in Rows)
                {
                    tEntries += SerializeRowToCSV(tRow);
                }
            }

            // The header comes first, then each row's CSV text in list order. A null Rows gives
            // only the header.
            return WriteTableHeader() + tEntries;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            var tZusatzInfoRow = new ZusatzInfoRow(this);

            // The new row is owned by this table and filled from the line before AddRow, so a
            // failing line is not added.
            tZusatzInfoRow.AddCSVLine(pCSVLine);

            AddRow(tZusatzInfoRow);
        }
    }
}
