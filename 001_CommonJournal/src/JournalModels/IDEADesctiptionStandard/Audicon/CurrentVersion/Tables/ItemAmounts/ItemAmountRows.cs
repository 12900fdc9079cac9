/*
 * Typed List of ItemAmountRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts
{
    public class ItemamountRows : List<ItemAmountRow>
    {
        
    }
}
