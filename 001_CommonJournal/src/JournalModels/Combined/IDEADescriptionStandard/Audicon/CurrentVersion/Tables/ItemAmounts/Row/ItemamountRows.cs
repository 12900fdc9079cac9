/*
 * Plain list of item amount rows, with no behavior beyond List.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts.Row
{
    public class ItemamountRows : List<ItemAmountRow>
    { }
}
