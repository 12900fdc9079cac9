/*
 * Plain list of department groups with no added behaviour.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.DepartmentGroup
{
    public class DepartmentGroupList : List<DepartmentGroup>
    {
    }
}
