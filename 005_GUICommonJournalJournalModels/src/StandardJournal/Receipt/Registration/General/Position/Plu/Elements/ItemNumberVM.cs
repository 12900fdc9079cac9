/*
 * Wraps a long item number as a convertible view model and exposes it as a bindable Number that
 * raises a change notice when set.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Elements
{
    public class ItemNumberVM : AConvertableViewModel<long>
    {
        private long mNumber;

        public ItemNumberVM(long pNumber) : base(pNumber)
        {
            SetValues(pNumber);
        }

        public long Number
        {
            get { return mNumber; }
            set
            {
                mNumber = value;
                ThrowPropertyChangedEvent("Number");
            }
        }

        public override long ToDataTransferObject()
        {
            return Model;
        }

        public sealed override void SetValues(long pModel)
        {
            // Copies the base Model, not pModel, into Number; edits to Number do not reach
            // ToDataTransferObject, which returns Model.
            Number = Model;
        }
    }
}
