/*
 * Lets the view edit the PUK, new Pin and UserID of an UnblockUserParameter. SetValues copies the
 * three values into reporting properties, and ToDataTransferObject writes them back into the same
 * Model object. ParameterComplete tells whether all three are filled in.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser
{
    public class UnblockUserParameterVM : ACommandParameterVM, IConvertableViewModel<UnblockUserParameter>
    {
        private string mPuk;
        private string mNewPin;
        private string mUserID;

        public UnblockUserParameterVM(UnblockUserParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Blanks the three edited values but keeps Model, so the next ToDataTransferObject writes
        /// empty strings into it.
        /// </summary>
        public override void Clear()
        {
            PUK = "";
            NewPin = "";
            UserID = "";
        }

        public UnblockUserParameter Model { get; set; }
        /// <summary>
        /// A null model is replaced by a new UnblockUserParameter before its values are read, so
        /// the three reads below never meet null.
        /// </summary>
        public void SetValues(UnblockUserParameter pModel)
        {
            if(pModel == null)
            {
                pModel = new UnblockUserParameter();
            }

            Model = pModel;

            PUK = pModel.PUK;
            NewPin = pModel.NewPin;
            UserID = pModel.UserID;

        }

        public UnblockUserParameter ToDataTransferObject()
        {
            // Model can be set to null through its public setter, so it is recreated here before
            // the values are written back.
            if(Model == null)
            {
                Model = new UnblockUserParameter();
            }

            Model.UserID = UserID;
            Model.NewPin = NewPin;
            Model.PUK = PUK;

            return Model;
        }

        public string PUK
        {
            get => mPuk;
            set
            {
                mPuk = value;
                ThrowPropertyChangedEvent(nameof(PUK));
            }
        }

        public string NewPin
        {
            get => mNewPin;
            set
            {
                mNewPin = value;
                ThrowPropertyChangedEvent(nameof(NewPin));
            }
        }

        public string UserID
        {
            get => mUserID;
            set
            {
                mUserID = value;
                ThrowPropertyChangedEvent(nameof(UserID));
            }
        }

        /// <summary>
        /// All three values must be non-null and non-empty. For example, UserID "a", NewPin "" and
        /// PUK "x" returns false, because NewPin is empty; whitespace-only values still count as
        /// filled.
        /// </summary>
        public bool ParameterComplete()
        {
            return (!string.IsNullOrEmpty(UserID) && !string.IsNullOrEmpty(NewPin) && !string.IsNullOrEmpty(PUK));
        }
    }
}
