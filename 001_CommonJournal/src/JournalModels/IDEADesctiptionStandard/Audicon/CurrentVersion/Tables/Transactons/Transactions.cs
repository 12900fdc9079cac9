/*
 * Defines the header table of transactions, with one TransactionRow per receipt. A row holds the
 * closing and receipt numbers, a receipt type, the terminal, a description, a cancel field, a
 * sequence number, and start and end dates and times kept as text. It also holds operator, gross
 * turnover, customer name, id, type and address, and a note. Transactions keeps these rows in a
 * list that is created lazily. GetRowCount and AddRow both reach it through Rows.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons
{
    public class TransactionRow : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionRow
    {
        /// <summary>
        /// Z_NR and BON_NR are long here, while other tables in this set type Z_NR as int, so
        /// copying it into them needs a narrowing conversion.
        /// </summary>
        public long Z_NR { get; set; }
        public long BON_NR { get; set; }
        public string AKO_BONTYP { get; set; }
        public string Z_KASSE_ID { get; set; }
        public string ABCHLUSSTERMINAL_ID { get; set; }
        public string BESCHREIBUNG { get; set; }
        public string BON_STORNO { get; set; }
        public long SEQUENZNUMMER { get; set; }
        /// <summary>
        /// Dates and times are kept as separate strings, so their format is whatever the filler
        /// writes; nothing here parses or checks them.
        /// </summary>
        public string BON_START_DATUM { get; set; }
        public string BON_START_ZEIT { get; set; }
        public string BON_ENDE_DATUM { get; set; }
        public string BON_ENDE_ZEIT { get; set; }
        public string BEDIENER_ID { get; set; }
        public string BEDIENER_NAME { get; set; }
        /// <summary>
        /// UMS_BRUTTO is the only amount in the header; the matching tax amounts per key sit in
        /// TransactionsVatRow rows.
        /// </summary>
        public decimal UMS_BRUTTO { get; set; }
        public string KUNDE_NAME { get; set; }
        public string KUNDE_ID { get; set; }
        /// <summary>
        /// KUNDE_TYP is an enum, so an unset row reads as the BuyerType value that equals 0.
        /// </summary>
        public BuyerType KUNDE_TYP { get; set; }
        public string KUNDE_STRASSE { get; set; }
        public string KUNDE_PLZ { get; set; }
        public string KUNDE_ORT { get; set; }
        public string KUNDE_LAND { get; set; }
        public string KUNDE_USTID { get; set; }
        public string NOTIZ { get; set; }
    }

    public class TransactionRows : System.Collections.Generic.List<Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons.TransactionRow>
    {
    }

    public class Transactions : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        public Transactions(AIDEADescriptionModel pOwner) : base(AudiconTableNames.transactions, "Kopfinformationen einer Transaktion", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The getter replaces a null backing list with a new empty TransactionRows, so counting
        /// and adding never fail on null.
        /// </summary>
        public TransactionRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new TransactionRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            } 
        }
  
        private TransactionRows mRows;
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
        /// Appends through Rows, creating the list on the first call; duplicates and null rows are
        /// not rejected.
        /// </summary>
        public void AddRow(TransactionRow transactionRow)
        {
            Rows.Add(transactionRow);
        }
    }
}
