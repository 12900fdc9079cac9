using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat.Rows
{
    /// <summary>
    /// Receipt-level VAT split. For one SEQNUMMER and UST_SCHLUESSEL, BRUTTO should equal NETTO +
    /// UST, e.g. 11.90 = 10.00 + 1.90.
    /// </summary>
    public class TransactionsVatRow : AIDEADescriptionRow
    {
        #region [ Constructors ]

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public TransactionsVatRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Transaction's SEQNUMMER.
        /// </summary>
        public long SEQNUMMER
        {
            // Links this row to TransactionRow.SEQUENZNUMMER.
            get;
            set;
        }

        /// <summary>
        /// VAT-Type as int
        /// </summary>
        public int UST_SCHLUESSEL
        {
            // The key value is passed through as an int. Its meaning is defined elsewhere.
            get;
            set;
        }

        /// <summary>
        /// Gross amount of sub-transaction
        /// </summary>
        public decimal BRUTTO
        {
            get;
            set;
        }

        /// <summary>
        /// Net amount of sub-transaction.
        /// </summary>
        public decimal NETTO
        {
            get;
            set;
        }

        /// <summary>
        /// Vat-amount of sub-transaction.
        /// </summary>
        public decimal UST
        {
            get;
            set;
        }

        /// <summary>
        /// This value uniquely identifies an Kasse.
        /// </summary>
        public string Z_KASSE_ID
        {
            get;
            set;
        }

        /// <summary>
        /// This number identifies a "Z-Bon". On this Z-Bon all Z_NR today are put together.
        /// </summary>
        public int Z_NR
        {
            // Declared as int, while TransactionRow.Z_NR is long, so values beyond int range
            // cannot be copied across unchanged.
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    ///     Liste von Umsatzsteuerbeträgen
    /// </summary>
    public class TransactionVatRows : List<TransactionsVatRow>
    {
    }
}
