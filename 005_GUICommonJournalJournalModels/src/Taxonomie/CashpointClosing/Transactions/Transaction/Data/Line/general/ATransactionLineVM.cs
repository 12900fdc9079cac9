/*
 * Abstract base for transaction line view models that stores the line model and offers the line's
 * business case as a child view model built on demand. The item and type line view models hide
 * Model and ToDataTransferObject with typed versions, so which member runs depends on the static
 * type of the reference.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general
{
	using GUI_Common_Journal.Common;
	using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.BusinessCases;
	
	public abstract class ATransactionLineVM : ABaseVM, IConvertableViewModel<ATransactionLine>
	{
        protected ATransactionLineVM(ATransactionLine pModel)
		{
            this.SetValues(pModel);
		}


        public ATransactionLine Model { get; set; }

        private BusinessCaseVM mBusiness_case;
        public BusinessCaseVM BusinessCase
        {
            get
            {
                // Requires Model to be set; the business case view model is built from the current
                // Model on first read and then cached.
                if (this.mBusiness_case == null)
                {
                    this.mBusiness_case = new BusinessCaseVM(this.Model.business_case);
                }
                return this.mBusiness_case;
            }
            set
            {
                this.mBusiness_case = value;
                ThrowPropertyChangedEvent("BusinessCase");
            }
        }


		public void SetValues(ATransactionLine pModel)
		{	
			this.Model = pModel;
		}
        #region IConvertableViewModel Members
        public ATransactionLine ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
