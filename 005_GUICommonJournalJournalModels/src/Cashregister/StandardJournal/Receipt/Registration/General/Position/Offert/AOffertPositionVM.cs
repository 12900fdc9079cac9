/*
 * Provides an abstract base for offer positions, shared by the department and PLU offer view
 * models.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Offert
{
    /// <summary>
    /// Adds no members; its protected constructor only passes the taxable-item record and owning
    /// list to ATaxableItemPositionVM.
    /// </summary>
    public abstract class AOffertPositionVM : ATaxableItemPositionVM
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        /// <param name="pOwner"></param>
        protected AOffertPositionVM(ATaxableItemPosition pModel, ReceiptPositionListVM pOwner) : base (pModel, pOwner)
        { }
    }
}
