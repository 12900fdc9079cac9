/*
 * A table of cash-register closings. Rows are loaded one CSV line at a time, exported as a header
 * followed by quoted rows, and dated by their earliest and latest GetDateTime values. The control
 * sum adds the parsed Z_SE_ZAHLUNGEN of every row.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss
{
    public class StammAbschlussTable : ADSFinVKTable<StammabschlussRow>
    {
        /// <summary>
        /// Ten required names; LAND is a row column but is not among them. No recommended names are
        /// given.
        /// </summary>
        public StammAbschlussTable(AIDEADescriptionModel pOwner)
            : base("Stamm_Abschluss", "Jede Zeile beschreibt einen Kassenabschluss", pOwner, new List<string>()
            {
                "Z_START_ID",
                "Z_ENDE_ID",
                "NAME",
                "STRASSE",
                "PLZ",
                "ORT",
                "STNR",
                "USTID",
                "Z_SE_ZAHLUNGEN",
                "Z_SE_BARZAHLUNGEN"

            }, null, TableClass.RootData)
        {

        }

        /// <summary>
        /// Columns are taken from StammabschlussRow's properties.
        /// </summary>
        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(StammabschlussRow), true);
        }

        public override DateTime GetEndDate()
        {
            if (Rows != null)
            {
                // Sorts a copy in descending date order and takes the first row. With Rows null or
                // empty the result is DateTime.MinValue.
                StammabschlussRow transaction = Rows.OrderByDescending(p => p.GetDateTime()).FirstOrDefault();

                if (transaction != null)
                {
                    return transaction.GetDateTime();
                }
            }
            return DateTime.MinValue;
        }

        public override DateTime GetStartDate()
        {
            if (Rows != null)
            {
                // Mirror of GetEndDate in ascending order, with the same MinValue result when
                // there are no rows.
                StammabschlussRow transaction = Rows.OrderBy(p => p.GetDateTime()).FirstOrDefault();

                if (transaction != null)
                {
                    return transaction.GetDateTime();
                }
            }
            return DateTime.MinValue;
        }

        protected override string SerializeToCSVString()
        {
            string csv = "";
            if (Rows != null)
            {
                foreach (StammabschlussRow transaction in Rows)
                {
                    csv += this.SerializeRowToCSV(transaction);
                }
            }
            // The header is written even with no rows, so an empty table exports only the header
            // line.
            return this.WriteTableHeader() + csv;
        }

       

        public override decimal GetControlSum()
        {
            // Starts at zero, and each row adds its parsed payment. A row whose parse throws adds
            // zero, so one bad value lowers the sum instead of failing it.
            decimal sum = new decimal();

            if (Rows != null)
            {
                foreach (StammabschlussRow row in Rows)
                {
                    sum = sum + row.GetTotalPaymentValue();
                }
            }
            return sum;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            // The row gets this table as its owner before its line is parsed. AddRow then resolves
            // to the typed overload, which creates the list if needed.
            StammabschlussRow row = new StammabschlussRow(this);
            row.AddCSVLine(pCSVLine);
            this.AddRow(row);
        }

        public StammabschlussRow GetReportRowByReportIDAndDateTime(string pZNr, string pZErstellung)
        {
            if (Rows != null)
            {
                foreach (StammabschlussRow row in Rows)
                {
                    // Matches only Z_ERSTELLUNG and Z_NR and ignores Z_KASSE_ID, so when several
                    // registers share both values the earliest-added row is returned. Returns null
                    // when nothing matches.
                    if (row.Z_ERSTELLUNG == pZErstellung
                        && row.Z_NR == pZNr)
                    {
                        return row;
                    }
                }
            }
            return null;
        }
    }
}
