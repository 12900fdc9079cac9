using BerTlv;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    /// <summary>
    /// see TR: 4.6.1.1 Authenticate
    /// </summary>
    public partial class AuthenticateUserData : ACertifiedDataSystem
    {
        #region Properties (3) 

        // No Documentation
        public string UserID { get; set; }
        public UserRole Role { get; set; }

        /// <summary>
        /// true == successfuly, false == fail
        /// </summary>
        public bool AuthenticationResult { get; set; }

        #endregion Properties

        #region Methods (5) 

        // No Documentation
        public override TlvDataList ToTLV()
        {
            // Returns an empty list, so none of UserID, Role or AuthenticationResult reach the TLV
            // output.
            return new TlvDataList();
        }

        #endregion Methods 
    } // end of AuthenticateUserData
} // end of namespace CytaNex.LogMessages.ApplicationData.System
