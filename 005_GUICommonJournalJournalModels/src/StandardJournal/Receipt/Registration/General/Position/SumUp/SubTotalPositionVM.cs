/*
 * Presents a subtotal position of a registration receipt. The constructor hands the model and the
 * owning position list to the amount-position base, stores the model, and sets the fixed caption
 * "Zwischensumme". ToDataTransferObject returns that same stored model, so nothing is rebuilt on
 * the way out.
 */
using System.Windows;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.SumUp
{
    public class SubTotalPositionVM : RegistrationReceiptAmountPositionVM, IConvertableViewModel<SubTotalPosition>
    {
        public SubTotalPositionVM(SubTotalPosition pModel, ReceiptPositionListVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);

            this.PositionText = "Zwischensumme";

            // Runtime type test on the passed model: only a model that is also a
            // PartialReceiptPosition gets " (TB)" appended to the caption.
            if (pModel is PartialReceiptPosition)
            {
                this.PositionText += " (TB)";
            }
        }

        #region IConvertableViewModel Members

        public SubTotalPosition Model { get; set; }
        public void SetValues(SubTotalPosition pModel)
        {
            this.Model = pModel;
        }

        public SubTotalPosition ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
