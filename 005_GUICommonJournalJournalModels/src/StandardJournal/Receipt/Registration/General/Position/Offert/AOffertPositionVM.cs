/*
 * Abstract base for Offert positions that adds nothing to the taxable-item position view model; it
 * only passes the model and the owning list on to its base.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Offert
{
    public abstract class AOffertPositionVM : ATaxableItemPositionVM
    {
        protected AOffertPositionVM(ATaxableItemPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
        }
    }
}
