/*
 * Named group item holding its departments; ContainingDepartments starts null and nothing here
 * links it to each Department's BelongsToGroup.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.DepartmentGroup
{
    [System.Serializable]
    public class DepartmentGroup : AListItem
    {
        public DepartmentList ContainingDepartments { get; set; }
    }
}
