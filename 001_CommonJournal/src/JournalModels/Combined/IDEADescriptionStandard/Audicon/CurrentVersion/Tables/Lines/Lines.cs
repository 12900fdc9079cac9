/*
 * Holds the position rows of sales transactions as one table of an export model, inheriting from
 * AAudiconAKOTable. The row list is created on first access. Callers add rows through AddRow,
 * which replaces a zero quantity with one. The table reports its row count and its exportable
 * columns, taken from LineRow's property list. It writes all rows to a CSV string with
 * ServiceStack's CsvSerializer. It tracks no date range, so both date getters return
 * default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.MDTD;
using Common_Journal.JournalModels.SummaryLevels;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines
{
    public class Lines : AAudiconAKOTable
    {
        /// <summary>
        /// Backing list. It stays null until Rows is first read, or holds whatever a caller assigns
        /// through the setter.
        /// </summary>
        private LineRows mRows;

        public Lines(AIDEADescriptionModel pOwner) : base(AudiconTableNames.lines, "Positionssätze einer Transaktion", pOwner)
        {
        }

        /// <summary>
        /// Goes through Rows, so on a fresh table this creates an empty list and returns 0 instead
        /// of throwing.
        /// </summary>
        public override int GetRowCount() => Rows.Count;
        public LineRows Rows
        {
            get
            {
                if (mRows == null)
                {
                    mRows = new LineRows();
                }
                return mRows;
            }
            // Null is accepted here; the next read of Rows replaces it with a new empty list.
            set => mRows = value;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // Columns come from the LineRow type, not from the stored rows, so an empty table
            // still reports every column.
            return  GetAllPropertiesByType(typeof(LineRow));
        }

        public override DateTime GetEndDate()
        {
            // default(DateTime) equals DateTime.MinValue; this table keeps no end date.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // Serializes the list returned by Rows, so a table that was never filled gives the
            // serializer's output for an empty list.
            return CsvSerializer.SerializeToString(Rows);
        }

      
        /// <summary>
        /// Adds a row with sales items.
        /// Different industries can have different columns.
        /// </summary>
        /// <param name="pLineRow">Industry specific columns are to be set by the caller</param>
        public void AddRow(LineRow pLineRow)
        {
            // A zero quantity is stored as 1. For example, a row with MENGE 0 and STK_BRUTTO 2.50
            // adds 2.50 to LineRows.GetTotalSum instead of 0. Nonzero values, including negative
            // ones, are kept. The row object passed in is changed in place.
            if (pLineRow.MENGE == Decimal.Zero) 
            {
                pLineRow.MENGE = decimal.One;
            }
            
            Rows.Add(pLineRow);
        }
    }
}
