/*
 * View model for one side dish of an item position, a taxable position that hands its model to the
 * base in both the constructor and SetValues.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Standard.SideDish
{
    public class SideDishPositionVM : TaxablePositionVM, IConvertableViewModel<SideDishPosition>
    {
        public SideDishPositionVM(SideDishPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public SideDishPosition Model { get; set; }

        public void SetValues(SideDishPosition pModel)
        {
            // The base receives the model before Model is set here; on construction the base
            // therefore gets it twice.
            base.SetValues(pModel);
            Model = pModel;
        }

        public new SideDishPosition ToDataTransferObject()
        {
            // Returns the base's transfer object cast to SideDishPosition; the cast throws if the
            // base returns another type.
            return (SideDishPosition)base.ToDataTransferObject();
        }
    }
}
