/*
 * Builds the side dish list of an item position: each SideDishPosition in the model gets its own
 * SideDishPositionVM linked to the same owner list, and the model itself is kept for conversion
 * back.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Standard.SideDish
{
    public class SideDishPositionListVM : ListVM<SideDishPositionVM>, IConvertableViewModel<SideDishPositionList>
    {
        /// <summary>
        /// Evaluated anew on every read through the list base.
        /// </summary>
        public bool AnyItemsExist => AnyItemsExists();

        public ReceiptPositionListVM Owner { get; set; }
        public SideDishPositionListVM(SideDishPositionList pModel, ReceiptPositionListVM pOwner) : base()
        {
            // Owner has to be set before SetValues, which passes it to every item it creates.
            Owner = pOwner;
            SetValues(pModel);
        }

        public SideDishPositionList Model { get; set; }

        public void SetValues(SideDishPositionList pModel)
        {
            if (pModel == null)
            {
                pModel = new SideDishPositionList();
            }
            Model = pModel;
            // Items are appended without clearing first, so calling SetValues again adds the new
            // positions after the existing ones.
            foreach(var lPosition in pModel)
            {
                SideDishPositionVM lListItem = new SideDishPositionVM(lPosition, Owner);
                Add(lListItem);
            }

        }

        public SideDishPositionList ToDataTransferObject()
        {
            return Model;
        }
    }
}
