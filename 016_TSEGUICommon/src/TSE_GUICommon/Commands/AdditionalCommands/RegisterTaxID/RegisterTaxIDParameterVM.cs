/*
 * Holds the TaxID of a RegisterTaxIDParameter for editing. Values are read from the model in the
 * constructor and copied back into that same object when ToDataTransferObject is called.
 */
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RegisterTaxID
{
    public class RegisterTaxIDParameterVM : ACommandParameterVM, IConvertableViewModel<RegisterTaxIDParameter>
    {
        //ctor
        public RegisterTaxIDParameterVM(RegisterTaxIDParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        //Felder
        private string mTaxID;

        //Properties
        public String TaxID
        {
            get { return mTaxID; }
            set {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }

        //IConvertable-Methoden
        // Model
        public override void Clear()
        {
            TaxID = "";
        }

        public RegisterTaxIDParameter Model { get; set; }
        public void SetValues(RegisterTaxIDParameter pModel)
        {
            // No empty model is created here, so pModel must not be null: pModel.TaxID is read
            // right after, and the constructor passes its argument straight in.
            Model = pModel;
            TaxID = pModel.TaxID;
        }
        public RegisterTaxIDParameter ToDataTransferObject()
        {
            // Creates a model only if Model was set to null from outside after construction.
            if (Model == null) { Model = new RegisterTaxIDParameter(); }
            Model.TaxID = TaxID;
            return Model;
        }


    }
}
