/*
 * Exposes the old and new values of a change-PUK request as bindable properties kept in step with
 * a ChangePUKCommandParameter. SetValues stores the model, using a fresh one when it is null, and
 * copies OldValue and NewValue from it, raising a change event for each. ToDataTransferObject
 * writes the two properties back onto the stored model and returns that same instance. It creates
 * a new model first if Model was set to null.
 */
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.ChangePUK
{
    public class ChangePUKParameterVM : ACommandParameterVM, IConvertableViewModel<ChangePUKCommandParameter>
    {
        public ChangePUKParameterVM(ChangePUKCommandParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public override void Clear()
        {
        }

        private String mNewValue;
        public String NewValue
        {
            get
            {
                return mNewValue;
            }
            set
            {
                mNewValue = value;
                ThrowPropertyChangedEvent("NewValue");
            }
        }

        private String mOldValue;
        public String OldValue
        {
            get
            {
                return mOldValue;
            }
            set
            {
                mOldValue = value;
                ThrowPropertyChangedEvent("OldValue");
            }
        }

     
        public ChangePUKCommandParameter Model { get; set; }

        #region IViewModel



        public void SetValues(ChangePUKCommandParameter pModel)
        {
            if(pModel == null)
            {
                pModel = new ChangePUKCommandParameter();
            }
            // Model is assigned first, so handlers reacting to the two change events below already
            // see the new model.
            Model = pModel;
            OldValue = pModel.OldValue;
            NewValue = pModel.NewValue;
        }

        public ChangePUKCommandParameter ToDataTransferObject()
        {
           if(Model == null)
            {
                Model = new ChangePUKCommandParameter();
            }
            Model.OldValue = OldValue;
            Model.NewValue = NewValue;

            return Model;
        }
        #endregion
    }
}
