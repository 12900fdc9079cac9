/*
 * A take-out department position whose text is the department text followed by " Takeoutposition".
 * It is not among the XmlInclude types on ARegistrationReceiptPosition.
 */
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut
{
    public class DepartmentTakeOutPosition : DepartmentPosition
    {
        #region Life Cycle

        public override string ToString()
        {
            return base.ToString() + " Takeoutposition";
        }

        #endregion
    }
}
