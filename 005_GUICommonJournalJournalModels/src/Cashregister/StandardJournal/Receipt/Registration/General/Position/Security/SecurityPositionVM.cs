/*
 * View model for a security position on a receipt, built on the taxable item base.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Securtiy;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Security
{
    public class SecurityPositionVM : ATaxableItemPositionVM, IConvertableViewModel<SecurityPosition>
    {
        /// <summary>
        /// Accepts any ATaxableItemPosition and calls the base SetValues directly, so Model is not
        /// assigned here and stays null until SetValues(SecurityPosition) is called.
        /// </summary>
        public SecurityPositionVM(ATaxableItemPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            base.SetValues(pModel);
        }

        public SecurityPosition Model { get; set; }

        public void SetValues(SecurityPosition pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns Model as stored, which is null if SetValues was never called.
        /// </summary>
        public SecurityPosition ToDataTransferObject()
        {
            return Model;
        }
        
    }
}
