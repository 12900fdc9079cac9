/*
 * Wraps an instant cancel position for display: the constructor hands the model to the taxable
 * base and then stores it in Model, and ToDataTransferObject gives back that same stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel.Instant
{
    public class InstantCancelPositionVM : ACancelPositionVM, IConvertableViewModel<InstantCancelPosition>
    {
        public InstantCancelPositionVM(InstantCancelPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // Runs after the base constructor, so Model is assigned only once the base has already
            // received the model.
            SetValues(pModel);
        }

        public InstantCancelPosition Model { get; set; }

        public void SetValues(InstantCancelPosition pModel)
        {
            Model = pModel;
        }

        public InstantCancelPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
