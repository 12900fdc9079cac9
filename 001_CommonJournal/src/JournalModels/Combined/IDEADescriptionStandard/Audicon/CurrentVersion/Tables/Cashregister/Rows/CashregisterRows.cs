/*
 * Plain list of register rows, with no behavior beyond List.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister.Rows
{
    public class CashregisterRows : List<CashregisterRow>
    { }
}
