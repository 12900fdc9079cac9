/*
 * Presents an AuthenticateUserResult by copying its outcome as text and its remaining retry count
 * into reporting properties. Any outcome other than Ok turns Color red. Model keeps the original
 * result, which ToDataTransferObject returns unchanged.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using System.Windows.Media;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.Authenticate
{
    public class AuthenticateUserResultVM : AResultVM, IConvertableViewModel<AuthenticateUserResult>
    {
        private string mLoginResult;
        private int mRemainingRetries;

        public AuthenticateUserResultVM(AuthenticateUserResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public string LoginResult
        {
            get => mLoginResult;
            set
            {
                mLoginResult = value;
                ThrowPropertyChangedEvent(nameof(LoginResult));
            }
        }

        public int RemainingRetries
        {
            get => mRemainingRetries;
            set
            {
                mRemainingRetries = value;
                ThrowPropertyChangedEvent(nameof(RemainingRetries));
            }
        }

        public AuthenticateUserResult Model { get; set; }

        public void SetValues(AuthenticateUserResult pModel)
        {
            // A null result is replaced by a new AuthenticateUserResult, so the reads of
            // AuthResult and RemainingRetries below always have an object.
            if(pModel  == null)
            {
                pModel = new AuthenticateUserResult();
            }

            Model = pModel;

            // ToString on the enum gives the member name; for example, AuthenticationResultEnum.Ok
            // becomes "Ok".
            LoginResult = Model.AuthResult.ToString();
            RemainingRetries = Model.RemainingRetries;

            // Only the failure case sets a colour. An Ok result leaves Color as it was, so calling
            // SetValues again with Ok after a failure keeps the red brush.
            if (Model.AuthResult != AuthenticationResultEnum.Ok)
            {
                Color = new SolidColorBrush(Colors.Red);
            }
        }

        public AuthenticateUserResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
