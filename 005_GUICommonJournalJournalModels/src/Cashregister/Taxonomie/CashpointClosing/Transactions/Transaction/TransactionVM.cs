/*
 * Presents one transaction through two lazily built child view models, one for its head and one
 * for its data. SetValues only stores the model. Each child is created from Model.head or
 * Model.data the first time its property is read, then cached until that property is assigned
 * again.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Head;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction
{
    public class TransactionVM : ABaseVM,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction>
    {
        /// <summary>
        /// A null model is stored as is. Because the child getters read its fields, Head and
        /// TransactionData need a non-null Model.
        /// </summary>
        public TransactionVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction pModel) { this.SetValues(pModel); }

        private TransactionHeadVM mHead;
        public TransactionHeadVM Head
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
                    this.mHead = new TransactionHeadVM(this.Model.head);
                }
                return this.mHead;
            }
        }

        private TransactionDataVM mTransactionData;
        public TransactionDataVM TransactionData
        {
            set
            {
                this.mTransactionData = value;
                this.ThrowPropertyChangedEvent("TransactionData");
            }
            get
            {
                if (this.mTransactionData == null)
                {
                    // Passing this as owner lets the data view model, and through it the line
                    // list, reach back to this transaction.
                    this.mTransactionData = new TransactionDataVM(this.Model.data, this);
                }
                return this.mTransactionData;
            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction pModel)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
