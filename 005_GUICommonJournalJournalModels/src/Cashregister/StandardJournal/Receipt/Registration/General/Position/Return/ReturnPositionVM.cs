/*
 * Shows a returned-item record as a receipt position. SetValues stores the record, using an empty
 * one for null, and sets the position text to "Rücknahme" plus the item name when there is an
 * item. ToDataTransferObject also makes an empty record if Model is still null.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Return
{
    public class ReturnPositionVM : ATaxableItemPositionVM, IConvertableViewModel<ReturnPosition>
    {
        /// <summary>
        /// 
        /// </summary>
        public ReturnPosition Model { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(ReturnPosition pModel)
        {
            // A fresh record replaces null, so Model is never null after SetValues.
            if (pModel == null)
                pModel = new ReturnPosition();
            Model = pModel;

            // With an item named "Milch" the text is "Rücknahme Milch". Without an item it is just
            // "Rücknahme".
            if (pModel.Item != null)
                PositionText = "Rücknahme " + pModel.Item.Name;
            else
                PositionText = "Rücknahme";
        }
    

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public ReturnPosition ToDataTransferObject()
        {
            // Guards the case where Model is still null; the constructor path through SetValues
            // already fills it.
            if (Model == null)
                Model = new ReturnPosition();
            return Model;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public ReturnPositionVM(ReturnPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // The base receives the argument as passed, possibly null, before SetValues
            // substitutes an empty record.
            SetValues(pModel);
        }
    }
}
