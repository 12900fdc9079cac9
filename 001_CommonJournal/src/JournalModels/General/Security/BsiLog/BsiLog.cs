/*
 * Collects links to log messages for a security element created with SecurityType.BsiTSE.
 * AddSecurityElement creates the list on first use and appends every link. A link that is also
 * DirectlyVerifyableSecurityData additionally becomes ReceiptVerification, so the last such link
 * added wins.
 */
using CytaNex.IF;
using CytaNex.IF.LogMessageLink;

namespace Common_Journal.JournalModels.General.Security.BsiLog
{
    public class BsiLog : ASecurityElement
    {
        public LogMessageLinkList LogMessageLinkList { get; set; }
        public DirectlyVerifyableSecurityData ReceiptVerification { get; set; }

        public BsiLog()
            : base(SecurityType.BsiTSE)
        {
        }

        public void AddSecurityElement(LogMessageLink pLogMessage)
        {
            if (this.LogMessageLinkList == null)
            {
                this.LogMessageLinkList = new LogMessageLinkList();
            }

            this.LogMessageLinkList.Add(pLogMessage);

            if (pLogMessage is DirectlyVerifyableSecurityData)
            {
                this.ReceiptVerification = pLogMessage as DirectlyVerifyableSecurityData;
            }
        }

    }
}
