/*
 * Describes the AudiconAKODK fiscal data model and holds its eighteen tables; the model is
 * registered with the base under that enum value and the version string "1.0.5". Each table is
 * created lazily by its property getter, with this model as owner. The constructor reads every
 * property once, so all tables are built and listed in Tables. The AddRow overloads route incoming
 * rows to their tables and also feed derived tables: line VAT rows reach Vat, line rows reach
 * Businesscases, payment rows reach CashPerCurrency, and transaction rows receive a sequence
 * number.
 */
using System;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.General.JournalMetadata;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.agencies;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Businesscases;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cashregister;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.LinesVat;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Locations;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Slaves;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Subitems;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Vat;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion
{
    public class AudiconAKODK : AIDEADescriptionModel
    {
        #region Constructor

        /// <summary>
        /// Hands the base a new Validator and a new AudiconAKODKSearcher along with the register
        /// info; the last base argument is null.
        /// </summary>
        public AudiconAKODK(RegisterInfo pRegisterInfo)
            : base(FiscalDataModel.AudiconAKODK, "1.0.5", pRegisterInfo, new Validator.Validator(),new Searcher.AudiconAKODKSearcher(), null)
        {
            // Owner must be set before any table property is read, because each getter passes
            // Owner into the new table; a table built any earlier would get a null owner.
            Owner = this;
            // Fill list of tables
            Tables.Add(CashPointClosing);
            Tables.Add(Agencies);
            Tables.Add(AllocationGroups);
            Tables.Add(Businesscases);
            Tables.Add(CashPerCurrency);
            Tables.Add(Cashregister);
            Tables.Add(Datapayment);
            Tables.Add(ExternalDeliveryNumbers);
            Tables.Add(ItemAmounts);
            Tables.Add(LinesVat);
            Tables.Add(Locations);
            Tables.Add(Payment);
            Tables.Add(Slaves);
            Tables.Add(Subitems);
            Tables.Add(Transactions);
            Tables.Add(TransactionsVat);
            Tables.Add(Vat);
            // Tables holds the instances created here, in this order. A table later replaced
            // through its setter changes only the backing field, not the entry in Tables.
            Tables.Add(Lines);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Self-reference set in the constructor and passed to every table as its owner.
        /// </summary>
        private AudiconAKODK Owner { get; set; }

        private CashpointClosingTable mCash_point_closing;

        /// <summary>
        /// Created on first read and cached. Assigning null through the setter makes the next read
        /// build a fresh table with the same owner.
        /// </summary>
        public CashpointClosingTable CashPointClosing
        {
            get
            {
                if (mCash_point_closing == null)
                {
                    mCash_point_closing = new CashpointClosingTable(Owner);
                }
                return mCash_point_closing;
            }
            set { mCash_point_closing = value; }
        }

        private Tables.agencies.Pa mAgencies;

        /// <summary>
        /// Second entry in Tables, built on first read with Owner like the other tables.
        /// </summary>
        public Tables.agencies.Pa Agencies
        {
            get
            {
                if (mAgencies == null)
                {
                    mAgencies = new Pa(Owner);
                }
                return mAgencies;
            }
            set { mAgencies = value; }
        }

        private Tables.AllocationGroups.Allocation_groups mAllocation_groups;

        /// <summary>
        /// Built on first read with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.AllocationGroups.Allocation_groups AllocationGroups
        {
            get
            {
                if (mAllocation_groups == null)
                {
                    mAllocation_groups = new Allocation_groups(Owner);
                }
                return mAllocation_groups;
            }
            set { mAllocation_groups = value; }
        }

        private Tables.Businesscases.Businesscases mBusinesscases;

        /// <summary>
        /// Fed by the private LineRow overload, which adds one business case entry per stored line
        /// row.
        /// </summary>
        public Tables.Businesscases.Businesscases Businesscases
        {
            get
            {
                if (mBusinesscases == null)
                {
                    mBusinesscases = new Tables.Businesscases.Businesscases(Owner);
                }
                return mBusinesscases;
            }
            set { mBusinesscases = value; }
        }

        private Tables.Cash_per_currency.CashPerCurrency mCash_per_currency;

        /// <summary>
        /// Fed by AddRow(DatapaymentRows, long) with the currency code, the chosen amount and pZID
        /// for each payment row.
        /// </summary>
        public Tables.Cash_per_currency.CashPerCurrency CashPerCurrency
        {
            get
            {
                if (mCash_per_currency == null)
                {
                    mCash_per_currency = new Tables.Cash_per_currency.CashPerCurrency(Owner);
                }
                return mCash_per_currency;
            }
            set { mCash_per_currency = value; }
        }

        private Tables.Cashregister.Cashregister mCashregister;

        /// <summary>
        /// In this class it receives rows only through AddRow(CashregisterRow).
        /// </summary>
        public Tables.Cashregister.Cashregister Cashregister
        {
            get
            {
                if (mCashregister == null)
                {
                    mCashregister = new Tables.Cashregister.Cashregister(Owner);
                }
                return mCashregister;
            }
            set { mCashregister = value; }
        }

        private Tables.DataPayment.Datapayment mDatapayment;

        /// <summary>
        /// Receives each payment row before that row's amount is passed on to CashPerCurrency.
        /// </summary>
        public Tables.DataPayment.Datapayment Datapayment
        {
            get
            {
                if (mDatapayment == null)
                {
                    mDatapayment = new Tables.DataPayment.Datapayment(Owner);
                }
                return mDatapayment;
            }
            set { mDatapayment = value; }
        }

        private Tables.ExternalDeliveryNumbers.ExternalDeliveryNumbers mExternal_delivery_numbers;

        /// <summary>
        /// Built lazily with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.ExternalDeliveryNumbers.ExternalDeliveryNumbers ExternalDeliveryNumbers
        {
            get
            {
                if (mExternal_delivery_numbers == null)
                {
                    mExternal_delivery_numbers = new Tables.ExternalDeliveryNumbers.ExternalDeliveryNumbers(Owner);
                }
                return mExternal_delivery_numbers;
            }
            set { mExternal_delivery_numbers = value; }
        }

        private Tables.ItemAmounts.ItemAmounts mItem_amounts;

        /// <summary>
        /// Built lazily with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.ItemAmounts.ItemAmounts ItemAmounts
        {
            get
            {
                if (mItem_amounts == null)
                {
                    mItem_amounts = new Tables.ItemAmounts.ItemAmounts(Owner);
                }
                return mItem_amounts;
            }
            set { mItem_amounts = value; }
        }

        private Tables.Lines.Lines mLines;

        /// <summary>
        /// Receives each LineRow from AddRow(LineRows); it is the last table added to Tables in the
        /// constructor.
        /// </summary>
        public Tables.Lines.Lines Lines
        {
            get
            {
                if (mLines == null)
                {
                    mLines = new Tables.Lines.Lines(Owner);
                }
                return mLines;
            }
            set { mLines = value; }
        }

        private Tables.LinesVat.LinesVat mLines_vat;

        /// <summary>
        /// Receives each LinesVatRow, and every such row also triggers a Vat.AddIfNotExists call.
        /// </summary>
        public Tables.LinesVat.LinesVat LinesVat
        {
            get
            {
                if (mLines_vat == null)
                {
                    mLines_vat = new Tables.LinesVat.LinesVat(Owner);
                }
                return mLines_vat;
            }
            set { mLines_vat = value; }
        }

        private Tables.Locations.Locations mLocations;

        /// <summary>
        /// Built lazily with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.Locations.Locations Locations
        {
            get
            {
                if (mLocations == null)
                {
                    mLocations = new Tables.Locations.Locations(Owner);
                }
                return mLocations;
            }
            set { mLocations = value; }
        }

        private Tables.Payment.Payment mPayment;

        /// <summary>
        /// Built lazily with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.Payment.Payment Payment
        {
            get
            {
                if (mPayment == null)
                {
                    mPayment = new Tables.Payment.Payment(Owner);
                }
                return mPayment;
            }
            set { mPayment = value; }
        }

        private Tables.Slaves.Slaves mSlaves;

        /// <summary>
        /// Built lazily with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.Slaves.Slaves Slaves
        {
            get
            {
                if (mSlaves == null)
                {
                    mSlaves = new Tables.Slaves.Slaves(Owner);
                }
                return mSlaves;
            }
            set { mSlaves = value; }
        }

        private Tables.Subitems.Subitems mSubitems;

        /// <summary>
        /// Built lazily with Owner; no AddRow overload in this class writes to it.
        /// </summary>
        public Tables.Subitems.Subitems Subitems
        {
            get
            {
                if (mSubitems == null)
                {
                    mSubitems = new Tables.Subitems.Subitems(Owner);
                }
                return mSubitems;
            }
            set { mSubitems = value; }
        }

        private Tables.Transactions_vat.TransactionsVat mTransactions_vat;

        /// <summary>
        /// Fed by both TransactionsVatRow overloads; a null TransactionVatRows collection adds
        /// nothing.
        /// </summary>
        public Tables.Transactions_vat.TransactionsVat TransactionsVat
        {
            get
            {
                if (mTransactions_vat == null)
                {
                    mTransactions_vat = new Tables.Transactions_vat.TransactionsVat(Owner);
                }
                return mTransactions_vat;
            }
            set { mTransactions_vat = value; }
        }

        private Tables.Transactons.Transactions mTransactions;

        /// <summary>
        /// Its current row count is the basis for automatic sequence numbers in
        /// AddRow(TransactionRow, long).
        /// </summary>
        public Tables.Transactons.Transactions Transactions
        {
            get
            {
                if (mTransactions == null)
                {
                    mTransactions = new Tables.Transactons.Transactions(Owner);
                }
                return mTransactions;
            }
            set { mTransactions = value; }
        }

        private Tables.Vat.Vat mVat;

        /// <summary>
        /// Filled indirectly from line VAT rows through AddIfNotExists, called with UST_SCHLUESSEL
        /// and Z_NR.
        /// </summary>
        public Tables.Vat.Vat Vat
        {
            get
            {
                if (mVat == null)
                {
                    mVat = new Tables.Vat.Vat(Owner);
                }
                return mVat;
            }
            set { mVat = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reading CashPointClosing creates the table if needed, so this works even after the
        /// property was set to null.
        /// </summary>
        public void AddRow(CashpointClosingRow cpc)
        {
            CashPointClosing.AddRow(cpc);
        }

        /// <summary>
        /// Passes the row straight to the Cashregister table through its lazy getter.
        /// </summary>
        public void AddRow(CashregisterRow cashregister)
        {
            Cashregister.AddRow(cashregister);
        }

        /// <summary>
        /// A pSequenceID of 0 means automatic numbering: the row gets the current Transactions row
        /// count plus one, so 3 existing rows give 4. Any other value is written as is, with no
        /// uniqueness check, so explicit and automatic numbers can coincide. SEQUENZNUMMER on the
        /// row is overwritten in both cases.
        /// </summary>
        public void AddRow(TransactionRow transactionRow, long pSequenceID = 0)
        {
            if (pSequenceID == 0)
            {
                pSequenceID = Transactions.Rows.Count + 1;
            }
            transactionRow.SEQUENZNUMMER = pSequenceID;
            Transactions.AddRow(transactionRow);
        }

        /// <summary>
        /// Single-row form, also used by the collection overload below.
        /// </summary>
        public void AddRow(TransactionsVatRow transactionVat)
        {
            TransactionsVat.AddRow(transactionVat);
        }

        /// <summary>
        /// A null collection is ignored; each element goes through the single-row overload above.
        /// </summary>
        public void AddRow(TransactionVatRows transactionVat)
        {
            if (transactionVat != null)
            {
                foreach (TransactionsVatRow transactionsVatRow in transactionVat)
                {
                    AddRow(transactionsVatRow);
                }
            }
        }

        /// <summary>
        /// Each element goes to the private LinesVatRow overload, so Vat is updated alongside
        /// LinesVat.
        /// </summary>
        public void AddRow(LinesVatRows transactionVat)
        {
            foreach (LinesVatRow linesVatRow in transactionVat)
            {
                AddRow(linesVatRow);
            }
        }

        /// <summary>
        /// Stores the row, then calls Vat.AddIfNotExists with the row's UST_SCHLUESSEL and Z_NR, so
        /// the Vat table is built from the same rows.
        /// </summary>
        private void AddRow(LinesVatRow pVatRow)
        {
            LinesVat.AddRow(pVatRow);
            Vat.AddIfNotExists(pVatRow.UST_SCHLUESSEL, pVatRow.Z_NR);
        }

        /// <summary>
        /// Each element goes to the private LineRow overload, which also records a business case.
        /// </summary>
        public void AddRow(LineRows transactionRow)
        {
            foreach (LineRow lineRow in transactionRow)
            {
                AddRow(lineRow);
            }
        }

        /// <summary>
        /// After storing the line, passes GVTYP, GVNAME, STK_BRUTTO, a fixed 0 and Z_NR to
        /// Businesscases.Add.
        /// </summary>
        private void AddRow(LineRow linesVatRow)
        {
            Lines.AddRow(linesVatRow);
            Businesscases.Add(linesVatRow.GVTYP, linesVatRow.GVNAME, linesVatRow.STK_BRUTTO, 0, linesVatRow.Z_NR);
        }

        /// <summary>
        /// A null collection is ignored. Each payment row is stored, then its amount is added to
        /// CashPerCurrency under ZAHLWAEH_CODE and pZID.
        /// </summary>
        public void AddRow(DatapaymentRows pRows, long pZID)
        {
            if (pRows != null)
            {
                foreach (DataPaymentRow dataPaymentRow in pRows)
                {
                    AddRow(dataPaymentRow);
                    // ZAHLSAEH_BETRAG is used when it is nonzero, otherwise BASISWAEH_BETRAG: 0
                    // and 12.50 give 12.50, while 10 and 11 give 10.
                    Decimal value = dataPaymentRow.ZAHLSAEH_BETRAG != 0
                        ? dataPaymentRow.ZAHLSAEH_BETRAG
                        : dataPaymentRow.BASISWAEH_BETRAG;
                    CashPerCurrency.Add(dataPaymentRow.ZAHLWAEH_CODE, value, pZID);
                }
            }
        }

        /// <summary>
        /// Private single-row form; callers go through the DatapaymentRows overload, so each stored
        /// payment row also updates CashPerCurrency.
        /// </summary>
        private void AddRow(DataPaymentRow linesVatRow)
        {
            Datapayment.AddRow(linesVatRow);
        }
        #endregion
    }
}
