/*
 * View model for a return position that keeps a typed ReturnPosition, hiding the base's Model, and
 * builds the shown position text from the returned item's name.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Return
{
    public class ReturnPositionVM : ATaxableItemPositionVM, IConvertableViewModel<ReturnPosition>
    {

        public new ReturnPosition Model { get; set; }

        public void SetValues(ReturnPosition pModel)
        {
            // A null model is replaced by an empty ReturnPosition. An item named Cola gives
            // "Rücknahme Cola", and a position without an item gets the bare prefix.
            if (pModel == null)
            {
                pModel = new ReturnPosition();
            }
            Model = pModel;
            if (pModel.Item != null)
            {
                PositionText = "Rücknahme " + pModel.Item.Name;
            }
            else
            {
                PositionText = "Rücknahme";
            }
        }

        public ReturnPosition ToDataTransferObject()
        {
            // SetValues never leaves Model null, so this only applies after Model was set to null
            // from outside; callers always receive an instance.
            if (Model == null)
            {
                Model = new ReturnPosition();
            }
            return Model;
        }

        public ReturnPositionVM(ReturnPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }
    }
}
