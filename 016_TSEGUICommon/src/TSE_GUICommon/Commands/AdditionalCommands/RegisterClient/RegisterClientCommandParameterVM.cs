/*
 * Wraps a RegisterClientParameter for binding. ClientID is copied in from the model on
 * construction, edited with change notification, and written back into the same model object by
 * ToDataTransferObject.
 */
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RegisterClient
{
    public class RegisterClientCommandParameterVM : ACommandParameterVM, IConvertableViewModel<RegisterClientParameter>
    {
        //ctor
        public RegisterClientCommandParameterVM(RegisterClientParameter pModel):base(pModel)
        {
            // SetValues runs after the base constructor, so Model and ClientID reflect the passed
            // model, or a fresh one when it is null.
            SetValues(pModel);
        }
        //felder
        private string mClientID;
        //Properties
        public String ClientID 
        { 
            get { return mClientID; }
            set 
            { 
                mClientID = value;
                ThrowPropertyChangedEvent("ClientID");
            }
        }

        //Model
        public override void Clear()
        {
            // Goes through the property setter, so bound views get a ClientID change notification.
            ClientID = "";
        }

        public RegisterClientParameter Model { get; set; }
        public void SetValues(RegisterClientParameter pModel)
        {
            if (pModel == null) { pModel = new RegisterClientParameter(); }
            // Model is assigned here, so ToDataTransferObject writes into the object
            // passed in.
            Model = pModel;
            ClientID = pModel.ClientID;
        }
        public RegisterClientParameter ToDataTransferObject()
        {
            // Model is null here only after outside code set it so, since SetValues always leaves
            // it non-null.
            if (Model == null) { Model = new RegisterClientParameter(); }
            Model.ClientID = ClientID;
            return Model;
        }
    }
}
