/*
 * Ordered list of parsed Sam4POS journal entries of any kind.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Sam4POS.Entries;

namespace Common_Journal.JournalModels.Sam4POS.Entries
{
    public class Sam4POSJournalEntries: List<ASam4POSJournalEntry>
    {
    }
}
