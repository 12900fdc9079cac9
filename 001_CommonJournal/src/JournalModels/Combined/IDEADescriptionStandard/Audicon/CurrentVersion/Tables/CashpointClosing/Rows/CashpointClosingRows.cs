/*
 * Plain list of cashpoint closing rows, with no behavior beyond List.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.Rows
{
    public class CashpointClosingRows : List<CashpointClosingRow>
    { }
}
