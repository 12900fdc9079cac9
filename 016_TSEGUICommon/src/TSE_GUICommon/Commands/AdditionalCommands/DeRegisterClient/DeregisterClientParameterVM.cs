/*
 * Presents the client ID of a deregister-client request as a bindable property kept in step with a
 * DeRegisterClientParameter. SetValues stores the model, or a new one when it is null, and copies
 * ClientID from it. ToDataTransferObject writes ClientID back onto that model and returns it.
 */
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.General.Para;
using CytaNex.Commands;

namespace TSE_GUICommon.Commands.AdditionalCommands.DeRegisterClient
{
    public class DeregisterClientParameterVM : ACommandParameterVM, IConvertableViewModel<DeRegisterClientParameter>
    {
        public DeregisterClientParameterVM(AParameter pModel) : base(pModel)
        {
            // The cast yields null for any AParameter that is not a DeRegisterClientParameter.
            // Such input ends up with a fresh default model rather than an exception, and ClientID
            // takes that default's value.
            SetValues(pModel as DeRegisterClientParameter);
        }

        private String mClientID;
        public String ClientID
        {
            get
            {
                return mClientID;
            }
            set
            {
                mClientID = value;
                ThrowPropertyChangedEvent("ClientID");
            }
        }

        public override void Clear()
        {
        }

        public DeRegisterClientParameter Model { get; set; }

        #region IViewModel



        public void SetValues(DeRegisterClientParameter pModel)
        {
            if(pModel == null)
            {
                pModel = new DeRegisterClientParameter();
            }
           
            Model = pModel;
            ClientID = pModel.ClientID;
        }

        public DeRegisterClientParameter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new DeRegisterClientParameter();
            }

            Model.ClientID = ClientID;
            return Model;
        }
        #endregion
    }
}
