/*
 * Holds an item count for data binding; setting Count stores it and raises a change notification
 * through the base view model.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.ItemCount
{
    public class ItemCountVM : ABaseVM
    {
        private int mCount;

        public int Count
        {
            get { return mCount; }
            set
            {
                mCount = value;
                ThrowPropertyChangedEvent(nameof(Count));
            }
        }
    }
}
