using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    /// <summary>
    /// see TR: 4.6.1.3 LogOut
    /// </summary>
    public partial class LogoutData : ACertifiedDataSystem
    {
        #region Properties (2) 

        // No Documentation
        public string UserID { get; set; }
        /// <summary>
        /// Together with UserID, this records who logged out and why.
        /// </summary>
        public LogoutCause LogoutCause { get; set; }

        #endregion Properties 
    } // end of LogoutData
} // end of namespace CytaNex.LogMessages.ApplicationData.System
