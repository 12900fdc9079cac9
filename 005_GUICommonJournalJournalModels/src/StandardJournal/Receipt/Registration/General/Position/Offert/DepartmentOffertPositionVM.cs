/*
 * Offert position view model for a DepartmentOffertPosition that keeps the model in its own typed
 * Model property, so that ToDataTransferObject returns the same instance it was built from.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.StandardJournal.Global;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Offert
{
    public class DepartmentOffertPositionVM : AOffertPositionVM, IConvertableViewModel<DepartmentOffertPosition>
    {
        public DepartmentOffertPositionVM(DepartmentOffertPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // Runs after the base constructor has already received the same model.
            SetValues(pModel);
        }

        public DepartmentOffertPosition Model { get; set; }

        public void SetValues(DepartmentOffertPosition pModel)
        {
            Model = pModel;
        }

        public DepartmentOffertPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
