/*
 * Holds one integration log entry, its message type and text, as built by
 * IntegrationLog.AddMessage and filtered by GetByType.
 */
using Common_Journal.TypeBase;
using Helper_Versioning;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog
{
    public class IntegrationLogMessage
    {
        public IntegrationMessageType IntegrationMessageType { get; set; }

        public string Message { get; set; }
    }
}
