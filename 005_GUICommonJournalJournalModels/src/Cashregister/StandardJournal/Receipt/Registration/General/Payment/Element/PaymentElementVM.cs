/*
 * Presents one payment line of a receipt. SetValues formats the model amount as currency text and
 * chooses a caption, while the cash-flow type and the currency code are exposed as enum selections
 * built on first read. Setters raise change notifications, and ToDataTransferObject returns the
 * held model itself.
 */
using System;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.EnumSelection;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment.Element
{
    public class PaymentElementVM : AConvertableViewModel<PaymentElement>
    {
        private string                   mTypeCaption;
        private string                   mAmount;
        private string                   mPaymentFunctionAsString;
        private EnumSelectionVM<CashFlowType>mType;
        private EnumSelectionVM<CurrencyCode> mCurrencyCode;
        private string                   mIndividualPaymentTypeName;



        public AReceiptVM Owner { get; set; }


        #region Properties

        public EnumSelectionVM<CurrencyCode> CurrencyCode
        {
            get
            {
                // Built once from the model that is current at first read, and Type below works
                // the same way. SetValues does not touch either, so a later model's values are not
                // reselected.
                if (mCurrencyCode==null)
                {
                    mCurrencyCode = new EnumSelectionVM<CurrencyCode>();
                    mCurrencyCode.SelectItem(Model.CurrencyCode,false);
                }
                return mCurrencyCode;
            }
            set
            {
                mCurrencyCode = value;
                ThrowPropertyChangedEvent(nameof(CurrencyCode));
            }
        }





        public string Amount
        {
            get { return mAmount; }
            set
            {
                mAmount = value;
                ThrowPropertyChangedEvent(nameof(Amount));
            }
        }

        public EnumSelectionVM<CashFlowType> Type
        {
            get
            {
                if (mType == null)
                {
                    mType = new EnumSelectionVM<CashFlowType>();
                    mType.SelectItem(Model.CashflowType,false);
                }

                return mType;
            }
            set
            {
                mType = value;
                ThrowPropertyChangedEvent(nameof(Type));
            }
        }

        #endregion

        #region Methods

        #region Members


        public PaymentElementVM(PaymentElement pDto,AReceiptVM pOwner) : base(pDto)
        {
            Owner = pOwner;
            SetValues(pDto);
        }



        public override PaymentElement ToDataTransferObject()
        {
            return Model;
        }


        /// <summary>
        /// Sealed and called from the constructor, so no subclass can override it.
        /// ForeignCurrencyPaymentElementVM adds an overload with its own parameter type instead.
        /// </summary>
        public sealed override void SetValues(PaymentElement pModel)
        {
            if (pModel == null)
                pModel = new PaymentElement();

            Model = pModel;
            // The "C" format follows the current culture, so 12.5 becomes "12,50 €" under a German
            // culture and "$12.50" under en-US.
            Amount = Model.Amount.ToString("C");

            // Caption priority is the individual payment-type name, then the payment-type name,
            // then a fixed fallback text. An empty string counts the same as null.
            if (!string.IsNullOrEmpty(Model.IndividualPaymentTypeName))
            {
                SetCaption(Model.IndividualPaymentTypeName);
                return;
            }
               
                
            if (!string.IsNullOrEmpty(Model.PaymentTypeName))
            {
                SetCaption(Model.PaymentTypeName);
                return;
            }

            SetCaption("unbekannte ZA");
        }
        
        #endregion

        /// <summary>
        /// Compares the caption and the formatted amount text, so the result depends on the current
        /// culture. A null pOther throws a NullReferenceException.
        /// </summary>
        public bool Equals(PaymentElementVM pOther)
        {
            return Caption == pOther.Caption && Amount == pOther.Amount;
        }

        /// <summary>
        /// Only the display text changes, not Model.Amount. A positive pMaxValue caps the value, so
        /// (50, 30) shows 30, while with the default of 0 the value 50 is shown unclamped.
        /// </summary>
        public void SetPaymentValue(decimal pNumberToSet, decimal pMaxValue = 0)
        {
            if (pMaxValue > 0 && pNumberToSet > pMaxValue)
                pNumberToSet = pMaxValue;

            Amount = pNumberToSet.ToString("C");
        }

        #endregion
    }
}
