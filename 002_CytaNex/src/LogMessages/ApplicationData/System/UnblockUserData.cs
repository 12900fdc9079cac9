using BerTlv;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    /// <summary>
    /// see TR: 4.6.1.2 Unblock User
    /// </summary>
    public partial class UnblockUserData : ACertifiedDataSystem
    {
        #region Properties (2) 

        // No Documentation
        public string UserID { get; set; }
        /// <summary>
        /// This is the result of the unblock command, stored alongside the affected user.
        /// </summary>
        public CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser.UnblockResultEnum UnblockResultEnum { get; set; }

        #endregion Properties 
    } // end of UnblockereUserData
} // end of namespace CytaNex.LogMessages.ApplicationData.System
