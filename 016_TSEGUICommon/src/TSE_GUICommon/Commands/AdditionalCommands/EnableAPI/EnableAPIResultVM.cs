/*
 * Shows the outcome of an enable-API request as a bindable State flag. The constructor copies the
 * model's APIActive value into State once, so State is true when the result reports the API
 * active. The model must not be null.
 */
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using System;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.EnableAPI
{
    public class EnableAPIResultVM : AResultVM
    {
        #region constructor

        public EnableAPIResultVM(EnableAPIResult pModel) : base(pModel)
        {
           State = pModel.APIActive;
        }
        #endregion

        #region component attributes
        private Boolean mState;
        #endregion

        #region properties
        public Boolean State
        {
            get
            {
                return mState;
            }
            set
            {
                mState = value;
                ThrowPropertyChangedEvent("State");
            }
        }
        #endregion
    }
}
