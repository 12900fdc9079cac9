/*
 * Typed List of AllocationGroupRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups
{
    public class AllocationGroupRows:List<AllocationGroupRow>
    {
    }
}
