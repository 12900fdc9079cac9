/*
 * Shows whether the API is active after a disable request. The constructor copies APIActive once
 * from the model, which must not be null, into a bindable property that raises a change event when
 * set. Later changes to the model are not picked up.
 */
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using System;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.DisableAPI
{
    public class DisableAPIResultVM : AResultVM
    {
        #region constructor

        public DisableAPIResultVM(DisableAPIResult pModel) : base(pModel)
        {
            APIActive = pModel.APIActive;
        }
        #endregion

        #region component attributes
        private Boolean mApiActive;
        #endregion

        #region properties
        public Boolean APIActive
        {
            get
            {
                return mApiActive;
            }
            set
            {
                mApiActive = value;
                ThrowPropertyChangedEvent("APIActive");
            }
        }
        #endregion
    }
}
