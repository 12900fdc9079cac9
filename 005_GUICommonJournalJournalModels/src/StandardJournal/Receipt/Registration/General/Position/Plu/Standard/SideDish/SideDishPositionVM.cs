/*
 * View model for a side dish position that hides the base's Model, SetValues and
 * ToDataTransferObject with versions typed to SideDishPosition; calls made through a base-typed
 * reference reach the base members instead.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish;
using Common_Journal.JournalModels.StandardJournal.Global;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard.SideDish
{
    public class SideDishPositionVM : TaxablePositionVM, IConvertableViewModel<SideDishPosition>
    {
        public SideDishPositionVM(SideDishPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public new SideDishPosition Model { get; set; }

        public new void SetValues(SideDishPosition pModel)
        {
            // The base is filled first, and then the typed model is stored.
            base.SetValues(pModel);
            Model = pModel;
        }

        public new SideDishPosition ToDataTransferObject()
        {
            // The cast throws InvalidCastException if the base conversion returns a position of
            // another type.
            return (SideDishPosition)base.ToDataTransferObject();
        }
    }
}
