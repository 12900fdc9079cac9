/*
 * Base for validation tests that check a cash register journal model and need security log
 * messages. Links, given either as serial plus signature counter or as LogMessageLink objects, are
 * resolved through the model's AvailableSecurity.
 */
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;

namespace Common_Journal.JournalModels.General.Validation
{
    public abstract class ACashregisterModelValidationTest : AValidationTest
    {
        protected ACashregisterModelValidationTest(DataModel.ACashregisterJournalModel pModel, string pName, string pDescription)
            : base(pName, pDescription)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.General.DataModel.ACashregisterJournalModel Model { get; set; }

        protected LogMessage GetLogMessageOfSecurity(ByteList pSerial, long pSigCounter)
        {
            LogMessageLink link = new LogMessageLink(pSerial, pSigCounter);
            return GetLogMessageOfSecurity(link);
        }

        protected LogMessage GetLogMessageOfSecurity(LogMessageLink pLink)
        {
            // Without a model or its security data there is nothing to search, so null is
            // returned.
            if (this.Model == null || this.Model.AvailableSecurity == null)
                return null;

            return this.Model.AvailableSecurity.GetLogMessageByLink(pLink);
        }

        /// <summary>
        /// A null link list yields an empty result. Each lookup result is passed to Add as
        /// returned, including null when a link cannot be resolved.
        /// </summary>
        protected LogMessages ResolveLogMessagesByLinks(LogMessageLinkList pLinks)
        {
            LogMessages ret = new LogMessages();
            if (pLinks != null)
            {
                foreach (var link in pLinks)
                {
                    LogMessage logMessage = this.GetLogMessageOfSecurity(link);
                    ret.Add(logMessage);
                }
            }
            return ret;
        }
    }
}
