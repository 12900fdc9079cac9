/*
 * Typed list of AllocationGroupRow that the allocation-group table serializes.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups.Rows
{
    public class AllocationGroupRows : List<AllocationGroupRow>
    {
    }
}
