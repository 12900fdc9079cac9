/*
 * Plain list of department groups with no added behavior.
 */
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . DepartmentGroup
{
    public class DepartmentGroupList : List<DepartmentGroup>
    { }
}
