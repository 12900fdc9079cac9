/*
 * Holds the user ID, old PIN and new PIN for a change-PIN request as bindable properties and
 * copies them onto a ChangePINCommandParameter on demand. The constructor passes its model to
 * SetValues, which stores it, or a fresh one when it is null. SetValues does not read any values
 * from that model, so the three properties stay null until they are assigned. ToDataTransferObject
 * then writes them onto that same stored instance and returns it.
 */
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;

namespace TSE_GUICommon.Commands.AdditionalCommands.ChangePIN
{
    public class ChangePINCommandParameterVM : ACommandParameterVM, IConvertableViewModel<ChangePINCommandParameter>
    {
        public ChangePINCommandParameterVM(ChangePINCommandParameter pModel): base(pModel)
        {
            SetValues(pModel);
        }

        public override void Clear()
        {
        }

        private String mUserID;
        public String UserID
        {
            get
            {
                return mUserID;
            }
            set
            {
                mUserID = value;
                // The event name must match the property name exactly, or views bound to UserID
                // are not told of the change.
                ThrowPropertyChangedEvent("UserID");
            }
        }

        private String mOldPin;

        public String OldPIN
        {
            get
            {
                return mOldPin;
            }
            set
            {
                mOldPin = value;
                ThrowPropertyChangedEvent("OldPIN");
            }
        }

        private String mNewPin;

        public String NewPIN
        {
            get
            {
                return mNewPin;
            }
            set
            {
                mNewPin = value;
                ThrowPropertyChangedEvent("NewPIN");
            }
        }

        public ChangePINCommandParameter Model { get; set; }

        #region IViewModel

        public void SetValues(ChangePINCommandParameter pModel)
        {
            if(pModel == null)
            {
                pModel = new ChangePINCommandParameter();
            }
            Model = pModel;
        }

        public ChangePINCommandParameter ToDataTransferObject()
        {
            Model.NewValue = NewPIN;
            Model.OldValue = OldPIN;
            Model.UserID = UserID;
            return Model;
        }
        #endregion

    }
}
