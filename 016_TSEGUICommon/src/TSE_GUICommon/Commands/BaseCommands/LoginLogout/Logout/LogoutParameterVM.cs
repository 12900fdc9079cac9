using System;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.Logout
{
    /// <summary>
    /// VM for a logout command request parameter.
    /// 
    /// Specifies username for logout
    /// </summary>
    public class LogoutParameterVM : ACommandParameterVM, IConvertableViewModel<LogoutParameter>
    {
        // Username of user to log out
        private String mUserID;

        /// <summary>
        /// Parameterized c-tor.
        /// </summary>
        public LogoutParameterVM(LogoutParameter pModel) : base (pModel)
        {
            // SetValues replaces a null model with a new LogoutParameter, so Model is never null
            // after construction.
            SetValues(pModel);
        }

        /// <summary>
        /// Gets and sets the username (User ID) as a String VM.
        /// </summary>
        public String UserID
        {
            get { return mUserID; }
            set
            {
                // The value is kept only in the view model; it reaches Model.UserID when
                // ToDataTransferObject is called.
                mUserID = value;
                ThrowPropertyChangedEvent("UserID");
            }
        }

        /// <summary>
        /// Clearing user input is not supported.
        /// </summary>
        public override void Clear()
        {
            throw new NotSupportedException();
        }

        #region IConvertableViewModel Implementation

        /// <summary>
        /// Underlying data model
        /// </summary>
        public LogoutParameter Model { get; set; }

        /// <summary>
        /// Sets the underlying data model.
        /// </summary>
        public void SetValues(LogoutParameter pModel)
        {
            // A null model is swapped for a new LogoutParameter so that reading Model.UserID on
            // the next line cannot throw.
            if (pModel == null)
            {
                pModel = new LogoutParameter();
            }
            Model = pModel;
            UserID = Model.UserID;
        }

        /// <summary>
        /// Gets the underlying data model.
        /// </summary>
        public LogoutParameter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new LogoutParameter();
            }
            // The model is written back on every call and the same instance is returned, so
            // callers holding Model see the change.
            Model.UserID = UserID;
            return Model;
        }
        #endregion
    }
}
