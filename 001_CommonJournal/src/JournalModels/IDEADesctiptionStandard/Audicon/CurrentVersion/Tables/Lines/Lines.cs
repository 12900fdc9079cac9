/*
 * Stores the position lines of transactions as LineRow objects in a lazily created list that is
 * filled through AddRow. Rows hides the base Rows property, so only code typed as Lines reaches
 * these rows. Column lookup, dates and CSV serialisation throw NotSupportedException, so WriteCSV
 * stops before writing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;


namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines
{
    public class Lines : AAudiconAKOTable
    {
        public Lines(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.lines, "Positionssätze einer Transaktion", pOwner)
        {
        }

        /// <summary>
        /// Counts the lazily created list, so it returns 0 before any AddRow.
        /// </summary>
        public override int GetRowCount()
        {
            return Rows.Count;
        }

        private LineRows mRows;

        public new LineRows Rows
        {
            get
            {
                if (mRows == null) mRows = new LineRows();
                return mRows;
            }
            set { mRows = value; }
        }


        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotSupportedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotSupportedException();
        }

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
            throw new NotSupportedException();
        }

        /// <summary>
        /// Appends without merging or validation; two lines with the same Z_NR, SEQNUMMER and
        /// POS_ZEILE are both kept.
        /// </summary>
        public void AddRow(LineRow linesVatRow)
        {
            Rows.Add(linesVatRow);
        }
    }
}
