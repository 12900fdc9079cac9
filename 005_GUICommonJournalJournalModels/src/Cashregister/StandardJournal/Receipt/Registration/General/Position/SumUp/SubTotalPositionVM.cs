/*
 * Shows a subtotal line on a receipt. It wraps a SubTotalPosition and labels it "Zwischensumme",
 * adding " (TB)" when the model is a PartialReceiptPosition.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.SumUp
{
    public class SubTotalPositionVM : RegistrationReceiptAmountPositionVM, IConvertableViewModel<SubTotalPosition>
    {
        /// <summary>
        /// The label is set after SetValues and always overwrites any earlier PositionText. The
        /// suffix depends only on the runtime type of the model.
        /// </summary>
        public SubTotalPositionVM(SubTotalPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            PositionText = "Zwischensumme";
            if (pModel is PartialReceiptPosition)
            {
                PositionText = PositionText + " (TB)";
            }
        }
        /// <summary>
        /// Declared with new, so this typed model is seen only through a SubTotalPositionVM
        /// reference. Code that uses a base-class reference reads the inherited Model instead.
        /// </summary>
        public new SubTotalPosition Model { get; set; }
        public void SetValues(SubTotalPosition pModel)
        {
            this.Model = pModel;
        }
        public new SubTotalPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
