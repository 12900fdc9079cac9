/*
 * View model for a tip amount on a receipt; it is given a fixed caption at construction and
 * returns its wrapped model unchanged.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Tip
{
    public class TipPositionVM : RegistrationReceiptAmountPositionVM, IConvertableViewModel<TipPosition>
    {
        public TipPositionVM(TipPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Set after SetValues, so this fixed text is the last caption assigned during
            // construction.
            PositionText = "Trinkgeld";
        }

        public TipPosition Model { get; set; }

        public void SetValues(TipPosition pModel)
        {
            Model = pModel;
        }

        public TipPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
