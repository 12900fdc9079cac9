/*
 * Lets the view edit the UserID and Pin of an AuthenticateUserParameter. SetValues copies both
 * from the model into reporting properties. ToDataTransferObject writes the current values back
 * into the same model object, and Clear blanks them.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.General.Para;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.Authenticate
{
    public class AuthenticateUserParameterVM : ACommandParameterVM, IConvertableViewModel<AuthenticateUserParameter>
    {
        private string mUserID;
        private string mPin;

        public AuthenticateUserParameterVM(AuthenticateUserParameter pModel) : base(pModel)
        {
            SetValues(pModel);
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

        public string Pin
        {
            get => mPin;
            set
            {
                mPin = value;
                ThrowPropertyChangedEvent(nameof(Pin));
            }
        }

        /// <summary>
        /// Only the edited values are blanked; Model keeps its old values until
        /// ToDataTransferObject overwrites them with the empty strings.
        /// </summary>
        public override void Clear()
        {
            UserID = "";
            Pin = "";
        }

        public AuthenticateUserParameter Model { get; set; }

        /// <summary>
        /// A null model becomes a new AuthenticateUserParameter before its values are copied, so
        /// the property reads never meet a null Model.
        /// </summary>
        public void SetValues(AuthenticateUserParameter pModel)
        {
            if (pModel == null)
            {
                pModel = new AuthenticateUserParameter();
            }

            Model = pModel;

            UserID = Model.UserID;
            Pin = Model.Pin;
        }

        public AuthenticateUserParameter ToDataTransferObject()
        {
            // Model has a public setter and can be set to null after construction, so it is
            // recreated here before the values are written.
            if(Model == null)
            {
                Model = new AuthenticateUserParameter();
            }

            // Both values are copied into the existing object, which is also the one returned, so
            // the caller and this view model share it.
            Model.UserID = UserID;
            Model.Pin = Pin;

            return Model;
        }
    }
}
