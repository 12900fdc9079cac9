/*
 * Lets the view edit the ClientID of a RunSelfTestCommandParameter. The constructor loads it from
 * the model, the property raises change events, and ToDataTransferObject copies it back into the
 * stored model.
 */
using CytaNex.Commands.AdditionalCommands.SelfTest;
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RunSelfTest
{
    public class RunSelfTestCommandParameterVM : ACommandParameterVM, IConvertableViewModel<RunSelfTestCommandParameter>
    {
        //Felder
        private String mClientID;

        //Konstruktor
        public RunSelfTestCommandParameterVM(RunSelfTestCommandParameter pModel) : base(pModel) { SetValues(pModel);}

        // Properties
        public String ClientID 
        { 
            get { return mClientID; }
            set 
            { 
                mClientID = value;
                ThrowPropertyChangedEvent("ClientID");
            }
        }

        //IConvertableViewModel
        //Model
        public override void Clear()
        {
            ClientID = "";
        }

        public RunSelfTestCommandParameter Model { get; set; }
        public void SetValues(RunSelfTestCommandParameter pModel)
        {
            // A null argument is replaced, so Model always has an object to write into later.
            if (pModel == null) { pModel = new RunSelfTestCommandParameter() ; }
            Model = pModel;
            ClientID = pModel.ClientID;
        }
        public RunSelfTestCommandParameter ToDataTransferObject()
        {
            // Relies on Model being non-null, as SetValues leaves it; a Model set to null from
            // outside would make this line throw.
            Model.ClientID = ClientID;
            return Model;
        }
    }
}
