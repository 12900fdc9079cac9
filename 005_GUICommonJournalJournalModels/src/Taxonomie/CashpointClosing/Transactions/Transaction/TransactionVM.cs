/*
 * Wraps one transaction model and exposes its head and data blocks as child view models, each
 * created the first time its property is read. SetValues only stores the model; it neither
 * replaces null nor resets the cached children, so the children keep the model that was current
 * when they were built.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction
{
	using System.Xml.Serialization;
	using Common_Journal.JournalModels.Taxonomie.Current.Transaction;
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Head;
	using GUI_Common_Journal.Common;
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data;

	public class TransactionVM : ABaseVM, IConvertableViewModel<Transaction>
	{		
        public TransactionVM(Transaction pModel)
		{
            this.SetValues(pModel);
		}


        private TransactionHeadVM mHead;
        public TransactionHeadVM Head
        {
            get
            {
                if (this.mHead == null)
                {
                    // Reading Head or TransactionData while Model is null throws
                    // NullReferenceException; TransactionsVM creates this class only for non-null
                    // transactions.
                    this.mHead = new TransactionHeadVM(this.Model.head);
                }
                return this.mHead;
            }
            set
            {
                this.mHead = value;
                ThrowPropertyChangedEvent("Head");
            }
        } 


        private TransactionDataVM mTransactionData;
        public TransactionDataVM TransactionData
        {
            get
            {
                if (this.mTransactionData == null)
                {
                    // Passes this object as the owner of the data view model so that the data
                    // block can refer back to its transaction.
                    this.mTransactionData = new TransactionDataVM(this.Model.data,this);
                }
                return this.mTransactionData;
            }
            set
            {
                this.mTransactionData = value;
                ThrowPropertyChangedEvent("TransactionData");
            }
        }


        #region IConvertableViewModel Members
        public Transaction Model { get; set; }

        public void SetValues(Transaction pModel)
        {
            this.Model = pModel;
        }
        #endregion


        #region IConvertableViewModel Members
        public Transaction ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
	}
}
