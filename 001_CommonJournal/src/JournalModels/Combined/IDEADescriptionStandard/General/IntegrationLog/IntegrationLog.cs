/*
 * Collects typed integration messages. AddMessage creates the Messages list the first time it is
 * needed, wraps the type and text in an IntegrationLogMessage and appends it, so Messages stays
 * null until a message is added.
 */
using Common_Journal.TypeBase;
using Helper_Versioning;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog
{
    public class IntegrationLog
    {
        public IntegrationLogMessages Messages { get; set; }

        public void AddMessage(IntegrationMessageType pType, string pMessage)
        {
            if (Messages==null)
            {
                Messages=new IntegrationLogMessages();
            }
            IntegrationLogMessage logMessage = new IntegrationLogMessage()
            {IntegrationMessageType = pType,Message = pMessage};
            Messages.Add(logMessage);
        }
    }
}
