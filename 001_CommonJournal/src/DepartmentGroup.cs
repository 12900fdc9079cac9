/*
 * Named group of departments; each department points back through Department.BelongsToGroup, which
 * XML and DataContract serialization skip, so writing a group does not loop back into itself.
 * These types do not keep the two directions in sync.
 */
using System . Collections . Generic;
using System . Runtime . Serialization;
using System . Xml . Serialization;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Abstract;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Department;
using Common_Journal . JournalModels . Interfaces . JournalElements;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . DepartmentGroup
{
    [System.Serializable]
    public class DepartmentGroup : AListItem
    {
        public DepartmentList ContainingDepartments
        {
            get;
            set;
        }
    }
}
