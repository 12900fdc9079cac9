/*
 * Shows the result of closing open transactions, mainly the list of closed transaction IDs.
 * SetValues stores the result model and substitutes an empty result for null. The
 * TransactionsClosed list is copied from the model's IDs on first read and is a snapshot:
 * ToDataTransferObject returns the model as stored and does not read the list back.
 */
namespace TSE_GUICommon.Commands.AdditionalCommands.CloseOpenTransactions.Result
{
    using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;

    using TSE_GUICommon.Commands.General.Response;
    using TSE_GUICommon.General;
    using TSE_GUICommon.General.List;

    public class CloseOpenTransactionsResultVM : AResultVM, IConvertableViewModel<CloseOpenTransactionsResult>
    {
        #region Constructor
        #region CloseOpenTransactionsResultVM(CloseOpenTransactionsResult pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public CloseOpenTransactionsResultVM(CloseOpenTransactionsResult pModel) : base(pModel)
        {
            // Runs after the base result constructor, so the base class sees pModel before this
            // class stores it in its own Model.
            this.SetValues(pModel);
        }
        #endregion CloseOpenTransactionsResultVM(CloseOpenTransactionsResult pModel)
        #endregion Constructor

        #region Properties
        #region Model
        /// <summary>
        /// 
        /// </summary>
        public CloseOpenTransactionsResult Model { get; set; }
        #endregion Model

        #region TransactionsClosed
        /// <summary>
        /// 
        /// </summary>
        private ListVM<long> mTransactionsClosed;

        /// <summary>
        /// 
        /// </summary>
        public ListVM<long> TransactionsClosed
        {
            get
            {
                // Built once, on the first read after a model is set; later changes to
                // Model.ClosedTransactionIDs are not reflected in a list that is already built.
                if (this.mTransactionsClosed == null &&
                    this.Model != null)
                {
                    this.mTransactionsClosed = new ListVM<long>();
                    // A model without IDs gives an empty list rather than null; for example, IDs 4
                    // and 7 give a two-entry list in the same order.
                    if (this.Model.ClosedTransactionIDs != null)
                    {
                        foreach (var aValue in this.Model.ClosedTransactionIDs)
                        {
                            this.mTransactionsClosed.Add(aValue);
                        }
                    }
                }

                return this.mTransactionsClosed;
            }
            set
            {
                this.mTransactionsClosed = value;
                this.ThrowPropertyChangedEvent("TransactionsClosed");
            }
        }
        #endregion TransactionsClosed
        #endregion Properties

        #region IConvertableViewModel<CloseOpenTransactionsResult> Members

        #region SetValues(CloseOpenTransactionsResult pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CloseOpenTransactionsResult pModel)
        {
            if (pModel == null)
            {
                pModel = new CloseOpenTransactionsResult();
            }

            this.Model = pModel;
        }
        #endregion SetValues(CloseOpenTransactionsResult pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public CloseOpenTransactionsResult ToDataTransferObject()
        {
            // SetValues already replaces a null model, so this check only matters if Model was set
            // to null from outside.
            if (this.Model == null)
            {
                this.Model = new CloseOpenTransactionsResult();
            }

            return this.Model;
        }
        #endregion ToDataTransferObject()

        #endregion IConvertableViewModel<CloseOpenTransactionsResult> Members
    }
}
