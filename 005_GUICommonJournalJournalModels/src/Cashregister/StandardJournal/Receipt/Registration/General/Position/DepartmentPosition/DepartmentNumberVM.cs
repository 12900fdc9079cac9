/*
 * Holds a department number as a bindable long and raises a change notification whenever it is
 * set.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Elements;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.DepartmentPosition
{
    public class DepartmentNumberVM : ABaseVM
    {
        public DepartmentNumberVM(long pNumber)
        {
            // Goes through the property setter, so the notification is raised even during
            // construction.
            Value = pNumber;
        }

        /// <summary>
        /// 
        /// </summary>
        private long mValue;
        /// <summary>
        /// 
        /// </summary>
        public long Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                // Fires on every assignment, even when the new number equals the old one.
                ThrowPropertyChangedEvent("Value");
            }
        }
    }
}
