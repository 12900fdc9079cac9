/*
 * Adds a signed money amount to a receipt position view model. The constructor lets the position
 * base copy the text and number, then keeps the amount model here. Color and Amount are derived
 * from Model.Amount on first read and then cached. SetValues only swaps the model, so after a
 * later SetValues both still reflect the first model read unless their setters are used.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Money;
using Common_Journal.Log4Net;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract;
using System.Windows.Media;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount
{
    public abstract class RegistrationReceiptAmountPositionVM : RegistrationReceiptPositionVM, IConvertableViewModel<ARegistrationReceiptAmountPosition>
    {
        public ARegistrationReceiptAmountPosition Model { get; set; }

        #region Model Part

        private string mAmountAsString;
        private SolidColorBrush mColor;

        /// <summary>
        /// Negative amounts render red, and zero or positive amounts render black; for example,
        /// -1.50 gives red. The brush is built once, and the setter raises no change notification.
        /// </summary>
        public SolidColorBrush Color
        {
            get
            {
                if (mColor == null)
                {
                    if (Model.Amount < 0)
                    {
                        mColor = new SolidColorBrush(Colors.Red);
                    }
                    else
                    {
                        mColor = new SolidColorBrush(Colors.Black);
                    }
                }
                return mColor;
            }
            set
            {
                mColor = value;
            }
        }

        /// <summary>
        /// The currency format "C" follows the current culture, so 12.5 becomes "12,50 €" under
        /// de-DE. Assigning through the setter replaces the cached text and notifies bindings.
        /// </summary>
        public string Amount
        {
            get
            {
                if (mAmountAsString == null)
                {
                    mAmountAsString = Model.Amount.ToString("C");
                }
                return mAmountAsString;
            }
            set
            {
                mAmountAsString = value;
                ThrowPropertyChangedEvent("Amount");
            }
        }

        protected RegistrationReceiptAmountPositionVM(ARegistrationReceiptAmountPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            Model = pModel;
        }

        public void SetValues(ARegistrationReceiptAmountPosition pModel)
        {
            Model = pModel;
        }

        public ARegistrationReceiptAmountPosition ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model Part
    }
}
