/*
 * Wraps a cash point closing model for binding and exposes its head, transactions and cash
 * statement as child view models, each built lazily from the matching model field. The constructor
 * hands the model to SetValues, which replaces null with a new empty closing. Model is therefore
 * non-null before any child getter reads it. Each getter creates its child only while the backing
 * field is null and returns the cached instance afterwards. Setting a child property swaps the
 * cached view model and raises a change notification, but does not write anything back into Model.
 * ToDataTransferObject returns the stored model reference.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing
{
    public class CashpointClosingVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashPointClosing>
    {

        #region Constructor
        public CashpointClosingVM(Common_Journal.JournalModels.Taxonomie.Current.CashPointClosing pModel)
        {
            // Must run before any child property is read, because every getter dereferences Model
            // to build its child.
            SetValues(pModel);
        }
        #endregion

        #region Members
        /// <summary>
        /// All three fields stay null until the matching property is first read or assigned.
        /// </summary>
        private HeadVM mHead;
        private TransactionsVM mTransactions;
        private CashstatementVM mCashstatement;
        #endregion

        #region Property
        public CashstatementVM Cashstatement
        {
            get
            {
                if (mCashstatement == null)
                {
                    // Built from cash_statement; CashstatementVM substitutes an empty statement
                    // when that field is null and computes its summary and visibility during
                    // construction.
                    mCashstatement = new CashstatementVM(Model.cash_statement);
                }
                return mCashstatement;
            }
            set
            {
                mCashstatement = value;
                ThrowPropertyChangedEvent("Cashstatement");
            }
        }

        public HeadVM Head
        {
            get
            {
                if (mHead == null)
                {
                    mHead = new HeadVM(Model.head);
                }
                return mHead;
            }
            set
            {
                mHead = value;
                // The notification covers only the replaced view model; Model.head keeps its
                // previous value.
                ThrowPropertyChangedEvent("Head");
            }
        }

        public TransactionsVM Transactions
        {
            get
            {
                if (mTransactions == null)
                {
                    mTransactions = new TransactionsVM(Model.transactions);
                }
                return mTransactions;
            }
            set
            {
                mTransactions = value;
                ThrowPropertyChangedEvent("Transactions");
            }
        }

        #endregion

        #region Interface Implementations
        public Common_Journal.JournalModels.Taxonomie.Current.CashPointClosing Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashPointClosing pModel)
        {
            if (pModel == null)
            {
                // An empty closing lets the child getters pass its fields on without a null check
                // on Model itself.
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.CashPointClosing();
            }
            Model = pModel;
        }

        public Common_Journal.JournalModels.Taxonomie.Current.CashPointClosing ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
