/*
 * Presents one cashpoint closing model to the view through three child view models, for its cash
 * statement, head and transactions. SetValues stores the model and replaces null with a new empty
 * closing, so the child getters can read its fields. Each child is built lazily from the matching
 * model field the first time its property is read, and is then cached. Assigning a child raises a
 * property change, while lazy creation does not.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing
{
    public class CashpointClosingVM : ABaseVM,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing>
    {
        public CashpointClosingVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing pModel) { this.SetValues(pModel); }

        private CashstatementVM mCashstatement;
        public CashstatementVM Cashstatement
        {
            set
            {
                this.mCashstatement = value;
                this.ThrowPropertyChangedEvent("Cashstatement");
            }
            get
            {
                // Once cached, a child keeps wrapping the field it was built from, so replacing
                // Model later does not rebuild Cashstatement, Head or Transactions. Assigning null
                // to one of these properties makes the next read build it again from the current
                // Model.
                if (this.mCashstatement == null)
                {
                    this.mCashstatement = new CashstatementVM(this.Model.cash_statement);
                }
                return this.mCashstatement;
            }
        }

        private HeadVM mHead;
        public HeadVM Head
        {
            set
            {
                this.mHead = value;
                this.ThrowPropertyChangedEvent("Head");
            }
            get
            {
                if (this.mHead == null)
                {
                    this.mHead = new HeadVM(this.Model.head);
                }
                return this.mHead;
            }
        }

        private TransactionsVM mTransactions;
        public TransactionsVM Transactions
        {
            set
            {
                this.mTransactions = value;
                this.ThrowPropertyChangedEvent("Transactions");
            }
            get
            {
                if (this.mTransactions == null)
                {
                    this.mTransactions = new TransactionsVM(this.Model.transactions);
                }
                return this.mTransactions;
            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing pModel)
        {
            if (pModel == null) { pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing(); }
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
