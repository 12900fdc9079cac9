/*
 * Holds the header rows of the transactions table for an Audicon export. Rows are collected
 * through AddRow or the Rows property, counted by GetRowCount, and turned into CSV text by
 * ServiceStack's CsvSerializer in SerializeToCSVString. The exportable columns are the properties
 * of TransactionRow, and both date bounds are the default DateTime value.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions
{
    public class Transactions : AAudiconAKOTable
    {
        private TransactionRows mRows;

        public Transactions(AIDEADescriptionModel pOwner) : base(AudiconTableNames.transactions, "Kopf-Informationen einer Transaktion", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The list is created on first read, so this getter never returns null, even after null
        /// was assigned through the setter. GetRowCount and AddRow rely on this.
        /// </summary>
        public TransactionRows Rows { get { if (mRows == null) { mRows = new TransactionRows(); } return mRows; } set => mRows = value; }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(TransactionRow), true);
        }

        /// <summary>
        /// Returns the default DateTime rather than a date taken from the rows; GetStartDate does
        /// the same.
        /// </summary>
        public override DateTime GetEndDate()
        {
            return new DateTime();
        }

        public override DateTime GetStartDate()
        {
            return new DateTime();
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToString<TransactionRows>(Rows);
        }

        public void AddRow(TransactionRow transactionRow)
        {
            Rows.Add(transactionRow);
        }
    }
}
