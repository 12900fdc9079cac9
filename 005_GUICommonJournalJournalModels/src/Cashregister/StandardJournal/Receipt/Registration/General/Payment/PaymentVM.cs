/*
 * Holds the payment part of a receipt for display. SetValues formats the drawback and the total
 * paid without drawback as currency text and picks a drawback caption by the drawback's sign.
 * Elements wraps the model's payment elements in a list view model on first read. Setters raise
 * change notifications, and ToDataTransferObject returns the held model itself.
 */
using System.Windows;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment.Element;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment.Element.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment
{
    public class PaymentVM : AConvertableViewModel<ReceiptPayment>
    {
        private PaymentElementListVM         mElements;
        private string                       mDrawback;
        private string                       mSum;
        private string                       mDrawBackCaption;
        private string                       mTip;
        private Visibility                   mTipVisibility;

        public APayableRegistrationReceiptVM Owner { get; set; }




        public PaymentVM(ReceiptPayment pPayment, APayableRegistrationReceiptVM pOwner) : base(pPayment)
        {
            // Owner is set first because Elements passes it to the element list when that list is
            // built.
            Owner = pOwner;
            SetValues(pPayment);
        }










        #region Caption

        public string Drawback
        {
            get { return mDrawback; }
            set
            {
                mDrawback = value;
                ThrowPropertyChangedEvent(nameof(Drawback));
            }
        }

        public string Sum
        {
            get { return mSum; }
            set
            {
                mSum = value;
                ThrowPropertyChangedEvent(nameof(Sum));
            }
        }

        public PaymentElementListVM Elements
        {
            get
            {
                // Created on first read from the model current at that time. SetValues does not
                // reset it, so after a SetValues with another model this list still reflects the
                // earlier model until Elements is replaced.
                if (mElements == null)
                {
                    mElements = new PaymentElementListVM(Model.Elements, Owner);
                }

                return mElements;
            }
            set
            {
                mElements = value;
                ThrowPropertyChangedEvent(nameof(Elements));
            }
        }

        public string DrawBackCaption
        {
            get { return mDrawBackCaption; }
            set
            {
                mDrawBackCaption = value;
                ThrowPropertyChangedEvent(nameof(DrawBackCaption));
            }
        }

        #endregion

        #region Methods

        #region Members

        public override ReceiptPayment ToDataTransferObject()
        {
            return Model;
        }

        public sealed override void SetValues(ReceiptPayment pModel)
        {
            if (pModel == null)
                pModel = new ReceiptPayment();

            Model = pModel;

            // With a zero drawback, the caption and the Drawback text are both reset to null, as
            // on first use.
            if (Model.Drawback != 0)
            {
                SetDrawbackCaption();
                Drawback = Model.Drawback.ToString("C");
            }
            else
            {
                DrawBackCaption = null;
                Drawback = null;
            }

            // The model computes this total and leaves the drawback out, so Sum is filled whether
            // or not a drawback exists.
            Sum = Model.GetTotalPaymentWithoutDrawback().ToString("C");
        }

        #endregion


        private void SetDrawbackCaption()
        {
            // The sign picks the caption: a Drawback of 2.50 gives "Restbetrag" and -2.50 gives
            // "Rückgeld". SetValues calls this method only for a non-zero drawback.
            if (Model.Drawback > 0)
            {
                DrawBackCaption = @"Restbetrag";
                return;
            }
            if (Model.Drawback < 0)
            {
                DrawBackCaption = @"Rückgeld";
                return;
            }
            DrawBackCaption = "";
        }

        public PaymentElementVM GetLastElement()
        {
            // Reading Elements builds the list if it does not exist yet. The ?. covers the case
            // where Elements was set to null through its setter.
            return Elements?.GetLastItem();
        }


        #endregion

    }
}
