/*
 * Common abstract base for the cancel position view models: it adds no members and only forwards
 * the cancel model and the owning position list to TaxablePositionVM.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel
{
    public abstract class ACancelPositionVM : TaxablePositionVM
    {
        protected ACancelPositionVM(ACancelPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
        }
    }
}
