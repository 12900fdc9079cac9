/*
 * Common base for transaction line view models. It keeps the line as an ATransactionLine and
 * builds the BusinessCaseVM lazily from the line's business case.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.BusinessCases;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general
{
    public abstract class ATransactionLineVM : ABaseVM, IConvertableViewModel<ATransactionLine>
    {
        private BusinessCaseVM mBusiness_case;

        #region model

        /// <summary>
        /// Runs before the derived constructor, so the base Model is set first. Null is stored as
        /// is.
        /// </summary>
        protected ATransactionLineVM(ATransactionLine pModel)
        {
            SetValues(pModel);
        }

        public ATransactionLine Model { get; set; }

        public BusinessCaseVM BusinessCase
        {
            get
            {
                // The first read needs a non-null base Model. The result is then cached and is not
                // rebuilt by a later SetValues.
                if (mBusiness_case == null)
                    mBusiness_case = new BusinessCaseVM(Model.business_case);
                return mBusiness_case;
            }
            set
            {
                mBusiness_case = value;
                ThrowPropertyChangedEvent(nameof(BusinessCase));
            }
        }

        #endregion model

        public void SetValues(ATransactionLine pModel)
        {
            Model = pModel;
        }

        public ATransactionLine ToDataTransferObject()
        {
            return Model;
        }
    }
}
