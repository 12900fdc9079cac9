/*
 * Shows a change-PUK result's retry count as a bindable property. The constructor copies
 * NumberRetries once from the model, which must not be null. Later changes on the model are not
 * reflected, and setting the property raises a change event.
 */
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.ChangePUK
{
    public class ChangePUKResultVM : AResultVM
    {

        #region constructor

        public ChangePUKResultVM(ChangePUKCommandResult pModel) : base(pModel)
        {
            NumberRetries = pModel.NumberRetries;
        }
        #endregion

        #region component attributes
        private int mNumberRetries;
        #endregion

        #region properties
        public int NumberRetries
        {
            get
            {
                return mNumberRetries;
            }
            set
            {
                mNumberRetries = value;
                ThrowPropertyChangedEvent("NumberRetries");
            }
        }
        #endregion
    }
}
