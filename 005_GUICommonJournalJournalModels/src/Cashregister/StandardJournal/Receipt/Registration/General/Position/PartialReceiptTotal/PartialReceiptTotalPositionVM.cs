/*
 * View model for a partial receipt total, an amount position given a fixed caption at
 * construction; it keeps Model non-null both when set up and when converted back.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal;
using GUI_Common_Journal.Common; using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.PartialReceiptTotal
{
    public class PartialReceiptTotalPositionVM : RegistrationReceiptAmountPositionVM, IConvertableViewModel<PartialReceiptTotalPosition>
    {
        public PartialReceiptTotalPositionVM(PartialReceiptTotalPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Assigned after SetValues, so this fixed text is the last caption written during
            // construction.
            PositionText = "Summe vorherige Bons";
        }

        public PartialReceiptTotalPosition Model { get; set; }

        public void SetValues(PartialReceiptTotalPosition pModel)
        {
            // A null model is swapped for an empty PartialReceiptTotalPosition before storing, so
            // Model is not null after this call.
            if (pModel == null)
            {
                pModel = new PartialReceiptTotalPosition();
            }
            Model = pModel;
        }

        public PartialReceiptTotalPosition ToDataTransferObject()
        {
            // Covers the case where Model was set to null through its public setter after
            // construction.
            if (Model == null)
            {
                Model = new PartialReceiptTotalPosition();
            }
            return Model;
        }
    }
}
