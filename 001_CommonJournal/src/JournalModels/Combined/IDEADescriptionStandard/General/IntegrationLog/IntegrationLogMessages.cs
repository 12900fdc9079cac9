/*
 * A list of integration log entries whose GetByType returns a new list holding only the entries of
 * the given type, in their original order, and an empty list rather than null when none match.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog
{
    public class IntegrationLogMessages : List<IntegrationLogMessage>
    {
        public IntegrationLogMessages GetByType(IntegrationMessageType pError)
        {
            IntegrationLogMessages lResult = new IntegrationLogMessages();
            // Any exception thrown while iterating is swallowed, and the entries matched up to
            // that point are returned.
            try
            {
                foreach (IntegrationLogMessage message in this)
                {
                    if (message.IntegrationMessageType == pError)
                    {
                        lResult.Add(message);
                    }
                }
            }
            catch (Exception)
            {

            }
            return lResult;
        }
    }
}
