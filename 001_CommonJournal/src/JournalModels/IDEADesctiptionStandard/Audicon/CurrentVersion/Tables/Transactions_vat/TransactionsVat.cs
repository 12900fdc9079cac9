/*
 * Defines the table of tax amounts per transaction. Each TransactionsVatRow holds a tax key with
 * gross, net and tax amounts for one SEQNUMMER within Z_KASSE_ID and Z_NR. TransactionsVat keeps
 * these rows in a list that is created lazily. GetRowCount and AddRow both work on that list
 * through the Rows getter.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat
{
    public class TransactionsVat : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        public TransactionsVat(AIDEADescriptionModel pOwner) : base(AudiconTableNames.transactions_vat, "Enthält die Steuerbeträge zu einer Transaktion", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The getter replaces a null backing list with a new empty one, so it never returns null.
        /// </summary>
        public TransactionVatRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new TransactionVatRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            } 
        }
   
        private TransactionVatRows mRows;

        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotImplementedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotImplementedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotImplementedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotImplementedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Appends through Rows, creating the list on the first call; it does no check for a row
        /// with the same SEQNUMMER and UST_SCHLUESSEL.
        /// </summary>
        public void AddRow(TransactionsVatRow transactionVat)
        {
            Rows.Add(transactionVat);
        }
    }

    public class TransactionsVatRow : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionRow
    {
        /// <summary>
        /// SEQNUMMER is long here but int in Subitems, so values taken from this table may not fit
        /// there.
        /// </summary>
        public long SEQNUMMER { get; set; }
        /// <summary>
        /// This is the same int key as VatRow.UST_SCHLUESSEL. Vat.GetIDByType and Vat.GetIDByRate
        /// return 0 when they find no template, so a row filled from them can carry 0.
        /// </summary>
        public int UST_SCHLUESSEL { get; set; }
        /// <summary>
        /// No property ties BRUTTO to NETTO plus UST; the filler sets all three, so it is the
        /// filler that keeps them consistent.
        /// </summary>
        public decimal BRUTTO { get; set; }
        public decimal NETTO { get; set; }
        public decimal UST { get; set; }
        public string Z_KASSE_ID { get; set; }
        public int Z_NR { get; set; }
    }

    public class TransactionVatRows : System.Collections.Generic.List<Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat.TransactionsVatRow>
    {
    }
}
