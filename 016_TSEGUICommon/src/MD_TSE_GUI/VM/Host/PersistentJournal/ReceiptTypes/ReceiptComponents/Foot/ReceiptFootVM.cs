/*
 * Holds the foot of a receipt: security data that can be checked directly, and a link to a log
 * message. Each is created invisible on first read when none was set. Assigning the security data
 * also stores the same object as the log message link; the assignment compiles because that data
 * is a kind of link.
 */
using System.Windows;



using TSE_GUICommon;
using TSE_GUICommon.General;
using TSE_GUICommon.ReceiptData;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Foot
{
    public class ReceiptFootVM : ABaseVM
    {
        #region Members
        private LogMessageLinkVM mLogMessageLink;
        private DirectlyVerifyableSecurityDataVM mVerifyableData;
        #endregion Members

        public DirectlyVerifyableSecurityDataVM VerifyableData
        {
            get
            {
                if (mVerifyableData == null)
                {
                    // The placeholder is built with null, and SetInvisible hides it so an empty
                    // foot shows nothing.
                    mVerifyableData = new DirectlyVerifyableSecurityDataVM(null);
                    mVerifyableData.SetInvisible();
                }
                return mVerifyableData;
            }
            set
            {
                mVerifyableData = value;
                LogMessageLink = value;
                ThrowPropertyChangedEvent("VerifyableData");
            }
        }

        #region Data Getters

        public LogMessageLinkVM LogMessageLink
        {
            get
            {
                if (mLogMessageLink == null)
                {
                    mLogMessageLink = new LogMessageLinkVM();
                    mLogMessageLink.SetInvisible();
                }
                return mLogMessageLink;
            }
            set
            {
                mLogMessageLink = value;
                ThrowPropertyChangedEvent("LogMessageLink");
            }
        }
        #endregion Data Getters
    }
}
