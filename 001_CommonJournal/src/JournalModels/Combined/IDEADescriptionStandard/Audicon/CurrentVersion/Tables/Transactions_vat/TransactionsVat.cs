/*
 * Holds VAT amounts per transaction as one export table, using TransactionsVatRow entries in a
 * TransactionVatRows list. The list is created on first access, and AddRow appends rows without
 * checks. The row count and the CSV string, written by ServiceStack's CsvSerializer, both read
 * Rows. Columns are derived from the TransactionsVatRow type. No date range is kept, so both date
 * getters return default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat
{
    /// <summary>
    ///     Contains the vat amounts of a transaction
    /// </summary>
    public class TransactionsVat : AAudiconAKOTable
    {
        /// <summary>
        /// Null until Rows is first read or assigned.
        /// </summary>
        TransactionVatRows mRows;

        public TransactionsVat(AIDEADescriptionModel pOwner) : base(AudiconTableNames.transactions_vat,
            "Enthält die Steuerbeträge zu einer Transaktion", pOwner)
        {
        }

        public override int GetRowCount()
        {
            // Reads through Rows, which turns a null field into an empty list, so the count is 0
            // on a fresh table.
            return Rows.Count;
        }

        public TransactionVatRows Rows
        {
            get
            {
                if (this.mRows == null)
                {
                    mRows = new TransactionVatRows();
                }
                return this.mRows;
            }
            // Null is accepted here; the next read of Rows recreates an empty list.
            set
            {
                this.mRows = value;
            }
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // The column list follows the TransactionsVatRow type, so it is the same whether or
            // not rows exist.
            return GetAllPropertiesByType(typeof(TransactionsVatRow));
        }

        public override DateTime GetEndDate()
        {
            // DateTime.MinValue; this table keeps no end date.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // An unfilled table writes an empty list, since Rows is never null when read.
            return CsvSerializer.SerializeToString(Rows);
        }

       

        /// <summary>
        ///     Add a new line
        /// </summary>
        /// <param name="transactionVat"></param>
        public void AddRow(TransactionsVatRow transactionVat)
        {
            // Appends as given. Nothing checks SEQNUMMER or duplicates, and a null argument is
            // stored as an entry.
            Rows.Add(transactionVat);
        }
    }
}
