/*
 * Keeps an UnblockUserResult as Model for the view and returns it unchanged from
 * ToDataTransferObject.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser
{
    public class UnblockUserResultVM : AResultVM, IConvertableViewModel<UnblockUserResult>
    {
        public UnblockUserResultVM(UnblockUserResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public UnblockUserResult Model { get; set; }
        /// <summary>
        /// The model is stored as given, with no null replacement, so a null result comes back from
        /// ToDataTransferObject as null.
        /// </summary>
        public void SetValues(UnblockUserResult pModel)
        {
            Model = pModel;
        }

        public UnblockUserResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
