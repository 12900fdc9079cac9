/*
 * Entry kinds numbered from zero: Transaction is 0 and the default, Report is 4.
 */
using System;

namespace Common_Journal.JournalModels.Sam4POS.Entries
{
    public enum Sam4POSEntryType
    {
        Transaction, Programming, Action, Unknown, Report
    }
}
