/*
 * A takeout variant of DepartmentPosition that changes only ToString, appending " Takeoutposition"
 * to the base text.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Department;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut
{
    public class DepartmentTakeOutPosition : DepartmentPosition
    {
        public override string ToString()
        {
            return base.ToString() + " Takeoutposition";
        }
    }
}
