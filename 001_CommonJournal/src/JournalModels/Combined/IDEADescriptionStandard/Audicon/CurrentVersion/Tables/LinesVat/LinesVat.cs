/*
 * Holds the VAT amounts of transaction positions as one table of the export model. Each row is a
 * LinesVatRow. The list is created on first access, and AddRow appends rows unchanged. Row count,
 * exportable columns and CSV output all go through Rows. Columns are taken from LinesVatRow's
 * properties, and the CSV comes from ServiceStack's CsvSerializer. No date range is tracked, so
 * both date getters return default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.LinesVat.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.LinesVat
{
    public class LinesVat : AAudiconAKOTable
    {
        /// <summary>
        /// Null until Rows is first read or a caller assigns it.
        /// </summary>
        private LinesVatRows mRows;

        public LinesVat(AIDEADescriptionModel pOwner)
            : base(AudiconTableNames.lines_vat, "Enthält die Umsatzsteuerbeträge einer Transaktions-Position", pOwner)
        {
        }

        public override int GetRowCount()
        {
            // Reading Rows here turns a null backing field into an empty list, so the count is 0
            // rather than an exception.
            return Rows.Count;
        }

        public LinesVatRows Rows
        {
            get
            {
                if (this.mRows == null)
                {
                    mRows = new LinesVatRows();
                }
                return this.mRows;
            }
            // Null may be assigned; the getter then creates a new empty list on its next call.
            set
            {
                this.mRows = value;
            }
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // Built from the LinesVatRow type, so the columns do not depend on how many rows
            // exist.
            return GetAllPropertiesByType(typeof(LinesVatRow));
        }

        public override DateTime GetEndDate()
        {
            // Returns DateTime.MinValue; no end date is kept for this table.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // An unfilled table serializes as an empty list because Rows is never null when read.
            return CsvSerializer.SerializeToString(this.Rows);
        }
        

        /// <summary>
        ///     Add a new line
        /// </summary>
        /// <param name="linesVatRow"></param>
        public void AddRow(LinesVatRow linesVatRow)
        {
            // Appends as given. Nothing checks SEQNUMMER, POS_ZEILE or duplicates here, and a null
            // argument is stored as a list entry.
            Rows.Add(linesVatRow);
        }
    }
}
