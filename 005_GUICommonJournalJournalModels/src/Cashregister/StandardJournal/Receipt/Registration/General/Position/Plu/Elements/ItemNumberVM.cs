/*
 * Bindable wrapper for an item number: the value held by the base is exposed through Number, whose
 * setter raises a change notification, while conversion back returns the base value.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Elements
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

        /// <summary>
        /// Sealed because the constructor calls it; it copies Model, not pModel, into Number.
        /// </summary>
        public override sealed void SetValues(long pModel)
        {
            Number = Model;
        }
    }
}
