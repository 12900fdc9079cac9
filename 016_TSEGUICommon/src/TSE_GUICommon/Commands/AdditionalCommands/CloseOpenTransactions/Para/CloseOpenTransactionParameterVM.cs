/*
 * Holds the parameter for closing open transactions as a view model whose one editable value is
 * the client ID. SetValues copies the client ID from the model and takes the shared connection
 * default when the model has none. ToDataTransferObject writes the edited ID back into the same
 * model instance. Both paths replace a null model with a new parameter object.
 */
namespace TSE_GUICommon.Commands.AdditionalCommands.CloseOpenTransactions.Para
{
    using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
    using CytaNex.Commands.ComposedCommands.Connect;

    using TSE_GUICommon.Commands.General.Request;
    using TSE_GUICommon.General;

    /// <summary>
    /// 
    /// </summary>
    public class CloseOpenTransactionParameterVM : ACommandParameterVM, IConvertableViewModel<CloseOpenTransactionsParameter>
    {
        #region Constructor
        #region CloseOpenTransactionParameterVM(CloseOpenTransactionsParameter pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public CloseOpenTransactionParameterVM(CloseOpenTransactionsParameter pModel) : base(pModel)
        {
            // SetValues runs after the base constructor, so ClientID is filled from the passed model,
            // falling back to the connection defaults when it carries none.
            this.SetValues(pModel);
        }
        #endregion CloseOpenTransactionParameterVM(CloseOpenTransactionsParameter pModel)
        #endregion Constructor

        #region Properties
        #region ClientID
        /// <summary>
        /// 
        /// </summary>
        public string ClientID { get; set; }
        #endregion ClientID
        #endregion Properties

        #region ACommandParameterVM Members

        #region Clear()
        /// <summary>
        /// 
        /// </summary>
        public override void Clear()
        {
            // Clearing is not offered for this parameter, and any call throws
            // NotSupportedException.
            throw new System.NotSupportedException();
        }
        #endregion Clear()
        #endregion ACommandParameterVM Members

        #region IConvertableViewModel<CloseOpenTransactionsParameter> Members

        #region Model
        /// <summary>
        /// 
        /// </summary>
        public CloseOpenTransactionsParameter Model
        {
            get;
            set;
        }
        #endregion Model


        #region SetValues(CloseOpenTransactionsParameter pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CloseOpenTransactionsParameter pModel)
        {
            // A null model is replaced by a new parameter, so Model is not null after this call.
            if (pModel == null)
            {
                pModel = new CloseOpenTransactionsParameter();
            }

            this.Model = pModel;

            // ClientID comes from the passed model; when it carries none, the shared connection
            // defaults are used.
            this.ClientID = pModel.ClientID;
            // For example, a model ClientID of null or "" takes the default's ClientID, while
            // "POS1" is kept as it is.
            if (string.IsNullOrEmpty(this.ClientID))
            {
                this.ClientID = ConnectionStandardParameter.StandardParameter.ClientID;
            }
        }
        #endregion SetValues(CloseOpenTransactionsParameter pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public CloseOpenTransactionsParameter ToDataTransferObject()
        {
            // Model can only be null here if it was set to null from outside, since SetValues
            // always assigns one.
            if (this.Model == null)
            {
                this.Model = new CloseOpenTransactionsParameter();
            }

            // The view's current ClientID, including a default taken in SetValues, overwrites the
            // model's value, and the same model instance is returned.
            this.Model.ClientID = this.ClientID;

            return this.Model;
        }
        #endregion ToDataTransferObject()

        #endregion IConvertableViewModel<CloseOpenTransactionsParameter> Members
    }
}
