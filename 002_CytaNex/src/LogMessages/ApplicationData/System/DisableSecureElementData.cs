using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    /// <summary>
    /// see TR: 4.6.1.5 Disable Secure Element
    /// 
    /// </summary>
    public partial class DisableSecureElementData : ACertifiedDataSystem
    {
        #region Properties (1) 

        // No Documentation
        public global::System.DateTime DateOfDeactivation { get; set; }

        #endregion Properties 
    } // end of DisableSecureElementData
} // end of namespace CytaNex.LogMessages.ApplicationData.System
