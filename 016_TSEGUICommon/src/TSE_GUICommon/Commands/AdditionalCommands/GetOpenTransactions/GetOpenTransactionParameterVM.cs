/*
 * Exposes the client ID of an open-transactions query as a bindable property kept in step with a
 * GetOpenTransactionsParameter. The constructor passes its model through SetValues, which uses a
 * fresh parameter when it is null, stores it and copies ClientID out. ToDataTransferObject is the
 * reverse step: it writes ClientID back onto the stored model and returns that same instance, so
 * callers and this view model share one object.
 */
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.GetOpenTransactions
{
    public class GetOpenTransactionParameterVM : ACommandParameterVM, IConvertableViewModel<GetOpenTransactionsParameter>
    {

        #region Constructors

        public GetOpenTransactionParameterVM(GetOpenTransactionsParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region coponent attributes

        String mClientID;
        #endregion

        #region properties

        public override void Clear()
        {
        }

        public String ClientID
        {
            get
            {
                return mClientID;
            }
            set
            {
                mClientID = value;
                // The string passed must equal the property name, or bound views miss the update.
                ThrowPropertyChangedEvent("ClientID");
            }
        }
        public GetOpenTransactionsParameter Model { get; set; }
        #endregion

        #region IViewModel


        public void SetValues(GetOpenTransactionsParameter pModel)
        {
            if (pModel == null)
            {
                pModel = new GetOpenTransactionsParameter();
            }
         
            Model = pModel;
            ClientID = pModel.ClientID;
        }

        public GetOpenTransactionsParameter ToDataTransferObject()
        {
            // Allows conversion even when Model was cleared to null.
            if (Model == null)
            {
                Model = new GetOpenTransactionsParameter();
            }

            Model.ClientID = ClientID;
         
            return Model;
        }
        #endregion
    }
}
