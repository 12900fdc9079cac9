/*
 * Collects the tables of one fiscal journal model and feeds rows into them. Each table property
 * creates its table on first read and passes this model to it. The constructor reads every
 * property once, so all tables exist from the start and are registered in Tables. The AddRow
 * overloads send rows to their tables. Some of them also fill summary tables: Vat from line VAT
 * rows, Businesscases from lines, and CashPerCurrency from payments. SerializeCSV makes sure an
 * index exists, lets the base class write its files, and then appends the data contract file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Searcher;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.agencies;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Businesscases;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.DataPayment;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.DataPayment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.LinesVat;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.LinesVat.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Locations;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Slaves;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Subitems;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions_vat.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Vat;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion
{
    public class AudiconAKODK : AIDEADescriptionModel
    {
        /// <summary>
        /// Returns the written files: those listed by the base serialization, followed by the data
        /// contract file.
        /// </summary>
        public override List<FileInfo> SerializeCSV(string pDir)
        {
            // Like the IDEA model, the index is built from the tables when none was read.
            if (IndexFile == null)
                IndexFile = new IDEADescriptionStandard.General.Metadata.MetadataIndexFile(this);
            // ToList turns the base result into a list, so the contract file can be appended after
            // the base files.
            var fileInfos = base.SerializeCSV(pDir).ToList();
            // The DataContract getter creates a contract when none was assigned, so a contract
            // file is always written and added last.
            fileInfos.Add(DataContract.Write(pDir));
            return fileInfos;
        }


        #region Tables

        /// <summary>
        /// These backing fields stay null until their property is read or set. The constructor
        /// reads every property, so each field holds a table once construction ends.
        /// </summary>
        private CashpointClosingTable mCashPointClosing;
        private Pa mAgencies;
        private Allocation_groups mAllocationGroups;
        private Businesscases mBusinesscases;
        private CashPerCurrency mCashPerCurrency;
        private Cashregister mCashregister;
        private Datapayment mDatapayment;
        private ExternalDeliveryNumbers mExternalDeliveryNumbers;
        private ItemAmounts mItemAmounts;
        private Lines mLines;
        private LinesVat mLinesVat;
        private Locations mLocations;
        private Payment mPayment;
        private Slaves mSlaves;
        private Subitems mSubitems;
        private TransactionsVat mTransactionsVat;
        private Transactions mTransactions;
        private Vat mVat;

        #endregion


        #region Files


        /// <summary>
        /// Unlike the tables, PeriodFile is a plain property that is never created here; it stays
        /// null until a caller assigns it.
        /// </summary>
        public PeriodFile.PeriodFile PeriodFile { get; set; }
        private DataContract.DataContract mDataContract;
        

        /// <summary>
        /// The data contract is created on first read with this model, the same way as the tables.
        /// A value assigned through the setter replaces it.
        /// </summary>
        public DataContract.DataContract DataContract
        {
            get
            {
                if (mDataContract == null)
                {
                    mDataContract = new DataContract.DataContract(this); 
                }
                return mDataContract;
            }
            set => mDataContract = value;
        }


        /// <summary>
        /// Every table property below follows this pattern: create on first read, otherwise return
        /// the stored instance. Tables keeps the instances made in the constructor, so a table
        /// assigned later through a setter is not in that list. Setting null makes the next read
        /// create a new empty table, which is not in the list either.
        /// </summary>
        public CashpointClosingTable CashPointClosing
        {
            get
            {
                if (mCashPointClosing == null)
                {
                    mCashPointClosing = new CashpointClosingTable(this);
                }

                return mCashPointClosing;
            }
            set { mCashPointClosing = value; }
        }

        public Pa Agencies
        {
            get
            {
                if (mAgencies == null)
                {
                    mAgencies = new Pa(this);
                }

                return mAgencies;
            }
            set { mAgencies = value; }
        }

        public Allocation_groups AllocationGroups
        {
            get
            {
                if (mAllocationGroups == null)
                {
                    mAllocationGroups = new Allocation_groups(this);
                }

                return mAllocationGroups;
            }
            set { mAllocationGroups = value; }
        }

        public Businesscases Businesscases
        {
            get
            {
                if (mBusinesscases == null)
                {
                    mBusinesscases = new Businesscases(this);
                }

                return mBusinesscases;
            }
            set { mBusinesscases = value; }
        }

        public CashPerCurrency CashPerCurrency
        {
            get
            {
                if (mCashPerCurrency == null)
                {
                    mCashPerCurrency = new CashPerCurrency(this);
                }

                return mCashPerCurrency;
            }
            set { mCashPerCurrency = value; }
        }

        public Cashregister Cashregister
        {
            get
            {
                if (mCashregister == null)
                {
                    mCashregister = new Cashregister(this);
                }

                return mCashregister;
            }
            set { mCashregister = value; }
        }

        public Datapayment Datapayment
        {
            get
            {
                if (mDatapayment == null)
                {
                    mDatapayment = new Datapayment(this);
                }

                return mDatapayment;
            }
            set { mDatapayment = value; }
        }

        public ExternalDeliveryNumbers ExternalDeliveryNumbers
        {
            get
            {
                if (mExternalDeliveryNumbers == null)
                {
                    mExternalDeliveryNumbers = new ExternalDeliveryNumbers(this);
                }

                return mExternalDeliveryNumbers;
            }
            set { mExternalDeliveryNumbers = value; }
        }

        public ItemAmounts ItemAmounts
        {
            get
            {
                if (mItemAmounts == null)
                {
                    mItemAmounts = new ItemAmounts(this);
                }

                return mItemAmounts;
            }
            set { mItemAmounts = value; }
        }

        public Lines Lines
        {
            get
            {
                if (mLines == null)
                {
                    mLines = new Lines(this);
                }

                return mLines;
            }
            set { mLines = value; }
        }

        public LinesVat LinesVat
        {
            get
            {
                if (mLinesVat == null)
                {
                    mLinesVat = new LinesVat(this);
                }

                return mLinesVat;
            }
            set { mLinesVat = value; }
        }

        public Locations Locations
        {
            get
            {
                if (mLocations == null)
                {
                    mLocations = new Locations(this);
                }

                return mLocations;
            }
            set { mLocations = value; }
        }

        public Payment Payment
        {
            get
            {
                if (mPayment == null)
                {
                    mPayment = new Payment(this);
                }

                return mPayment;
            }
            set { mPayment = value; }
        }

        public Slaves Slaves
        {
            get
            {
                if (mSlaves == null)
                {
                    mSlaves = new Slaves(this);
                }

                return mSlaves;
            }
            set { mSlaves = value; }
        }

        

        public Subitems Subitems
        {
            get
            {
                if (mSubitems == null)
                {
                    mSubitems = new Subitems(this);
                }

                return mSubitems;
            }
            set
            {
                mSubitems = value;
            }
        }

        public TransactionsVat TransactionsVat
        {
            get
            {
                if (mTransactionsVat == null)
                {
                    mTransactionsVat = new TransactionsVat(this);
                }

                return mTransactionsVat;
            }
            set { mTransactionsVat = value; }
        }

        public Transactions Transactions
        {
            get
            {
                if (mTransactions == null)
                {
                    mTransactions = new Transactions(this);
                }

                return mTransactions;
            }
            set { mTransactions = value; }
        }

        public Vat Vat
        {
            get
            {
                if (mVat == null)
                {
                    mVat = new Vat(this);
                }

                return mVat;
            }
            set { mVat = value; }
        }
        #endregion
        
        
        /// <summary>
        /// Passes true as the second argument of CashPointClosing.AddRow; the other overloads call
        /// their table's AddRow with only the row.
        /// </summary>
        public void AddRow(CashpointClosingRow cpc)
        {
            CashPointClosing.AddRow(cpc, true);
        }

        public void AddRow(CashregisterRow cashregister)
        {
            Cashregister.AddRow(cashregister);
        }

        /// <summary>
        /// With no sequence ID given (0), the next number is derived from the current row count. An
        /// explicit non-zero ID is used as it is, with no check against existing rows.
        /// </summary>
        public void AddRow(TransactionRow transactionRow,long pSequenceID = 0)
        {

            if (pSequenceID == 0)
            {
                // Example: 4 transactions are already stored, so the new row gets 4 + 1 = 5. The
                // count is taken before the row is added, so it does not include the row itself.
                pSequenceID = Transactions.Rows.Count + 1;
            }

            // SEQUENZNUMMER is set before the row is added, so the table receives the row with its
            // sequence number in place.
            transactionRow.SEQUENZNUMMER = pSequenceID;
           
            Transactions.AddRow(transactionRow);

        
        }

        public void AddRow(TransactionsVatRow transactionVat)
        {
            TransactionsVat.AddRow(transactionVat);
        }

        /// <summary>
        /// A null collection is ignored. Otherwise each row goes to the single-row overload, in the
        /// order the collection enumerates them.
        /// </summary>
        public void AddRow(TransactionVatRows transactionVat)
        {
            if (transactionVat != null)
            {
                
                foreach (var rows in transactionVat)
                {
                    AddRow(rows);
                }


            }
        }

        /// <summary>
        /// Each row goes through the private overload, so every line VAT row also registers its VAT
        /// key.
        /// </summary>
        public void AddRow(LinesVatRows transactionVat)
        {
            foreach (var lvatRow in transactionVat)
            {
                AddRow(lvatRow);
            }
        }

        /// <summary>
        /// Stores the row and keeps the Vat table in step. AddIfNotExists gets the row's
        /// UST_SCHLUESSEL and Z_NR, so Vat is filled from the line VAT rows themselves.
        /// </summary>
        private void AddRow(LinesVatRow pVatRow)
        {
            LinesVat.AddRow(pVatRow);
            Vat.AddIfNotExists(pVatRow.UST_SCHLUESSEL,pVatRow.Z_NR);
        }

        /// <summary>
        /// Each line goes through the private overload, which also records a business case for it.
        /// </summary>
        public void AddRow(LineRows transactionRow)
        {

            foreach (var variable in transactionRow)
            {
                AddRow(variable);
            }
        }

        /// <summary>
        /// Stores the line, then passes its business case type, name, gross amount and Z_NR to
        /// Businesscases.
        /// </summary>
        private void AddRow(LineRow pLineRow)
        {
            Lines.AddRow(pLineRow);
            // The amount is quantity times gross unit price: MENGE 3 and STK_BRUTTO 2.50 give
            // 7.50. The fourth argument is always decimal.Zero here.
            Businesscases.Add(pLineRow.GVTYP,pLineRow.GVNAME,pLineRow.MENGE * pLineRow.STK_BRUTTO,decimal.Zero,pLineRow.Z_NR);
        }

        /// <summary>
        /// Stores each payment row and adds its amount to CashPerCurrency under the row's currency
        /// code and pZID. A null collection adds nothing.
        /// </summary>
        public void AddRow(DatapaymentRows pRows,long pZID)
        {
           
                if (pRows != null)
                {
                    foreach (var rows in pRows)
                    {
                        AddRow(rows);


                        // The payment-currency amount wins when it is non-zero. Otherwise the
                        // base-currency amount is used: ZAHLSAEH_BETRAG 0 with BASISWAEH_BETRAG
                        // 12.00 gives 12.00.
                        var am = rows.ZAHLSAEH_BETRAG != 0 ? rows.ZAHLSAEH_BETRAG : rows.BASISWAEH_BETRAG;
                        CashPerCurrency.Add(rows.ZAHLWAEH_CODE,am,pZID);
                    }

                
            }
        }

        /// <summary>
        /// Stores a single payment row in the Datapayment table; the public overload above also
        /// updates the per-currency totals.
        /// </summary>
        private void AddRow(DataPaymentRow pRow)
        {
            if (Datapayment == null)
            {
                Datapayment = new Datapayment(this);
            }
            Datapayment.AddRow(pRow);
        }

        /// <summary>
        /// Gives the base class a JournalIndex that is tied to this model.
        /// </summary>
        protected override JournalIndex CreateIndex()
        {
            return new JournalIndex(this);
        }

        public override void SetFiles(List<FileInfo> pFiles, bool pFilterFiles = true)
        {
            throw new NotImplementedException();
        }

        public override void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            throw new NotImplementedException();
        }

        public override void Interpret(InterpretationParameter pDateFilter = null)
        {
            throw new NotImplementedException();
        }

        public override AJournalDataModel Upgrade()
        {
            throw new NotImplementedException();
        }

        public override bool TimeRangeInterpreted(TimeRange pInterpretationParameterDateFilter)
        {
            throw new NotImplementedException();
        }

        public override DirectoryInfo GetBasePath()
        {
            throw new NotImplementedException();
        }

        #region Constructors

        
        
        /// <summary>
        /// Passes the AKO model type, version string "1.0.5", a validator and this model's searcher
        /// to the base class, with the last two arguments null.
        /// </summary>
        public AudiconAKODK() : base(FiscalDataModel.AKO, "1.0.5", new Validator.Validator(), new AudiconAKODKSearcher(), null, null)
        {
            // Tables is created only when the base constructor left it null, so a list the base
            // already made is kept.
            if (Tables == null)
            {
                Tables = new AIDEADescriptionTableList();
            }

            // Each property read here creates its table, so adding them also builds them. The list
            // order follows these lines, with Lines added last rather than next to LinesVat.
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
            Tables.Add(Lines);
        }

        #endregion
    }
}
