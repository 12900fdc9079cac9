/*
 * Wraps a payment model for display. SetValues replaces null with an empty payment and formats the
 * cash and full amounts once as currency strings. Payment types and per-currency cash amounts are
 * exposed as lazily built child list view models. GetFullAmount sums the payment type amounts
 * straight from the model rather than using full_amount. AnythingSet reports whether any payment
 * type exists. CashstatementVM calls both methods to build its summary and decide its visibility.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.Types;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment
{
    public class PaymentVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.Payment>
    {
        #region Constructor
        public PaymentVM(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.Payment pModel)
        {
            SetValues(pModel);

        }
        #endregion
        #region Members
        private PaymentTypesVM mPaymentTypes;
        private CurrencyAmountsVM mCurrencyAmounts;
        #endregion
        #region Interface Implementations
        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.Payment Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.Payment pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.Payment();
            }
            Model = pModel;
            // Formatted with the current culture's currency format; CashAmounts and FullAmounts
            // raise no change notification and do not follow later model changes.
            CashAmounts = Model.cash_amount.ToString("C");
            FullAmounts = Model.full_amount.ToString("C");
        }




        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.Payment ToDataTransferObject()
        {
            return Model;
        }
        #endregion
        #region Properties
        public string CashAmounts { get; set; }
        public string FullAmounts { get; set; }

        public CurrencyAmountsVM CurrencyAmounts
        {
            get
            {
                if (mCurrencyAmounts == null)
                {
                    // CurrencyAmountsVM keeps a null cash_amounts_by_currency as a null model with
                    // an empty list.
                    mCurrencyAmounts = new CurrencyAmountsVM(Model.cash_amounts_by_currency);
                }
                return mCurrencyAmounts;
            }
            set
            {
                mCurrencyAmounts = value;
                ThrowPropertyChangedEvent("CurrencyAmounts");
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Skips null entries. For example, payment types of 12.50, null and 7.50 give 20.00. A
        /// null payment_types collection gives 0.
        /// </summary>
        public decimal GetFullAmount()
        {
            decimal sum = 0;
            if (Model.payment_types != null)
            {
                foreach (var paymentTypes in Model.payment_types)
                {
                    if (paymentTypes != null)
                    {
                        sum += paymentTypes.amount;
                    }
                }
            }
            return sum;
        }

        public bool AnythingSet()
        {
            // The first check keeps an absent collection from counting. Reading PaymentTypes
            // builds that child from Model.payment_types on first use, and an empty collection
            // yields false.
            if (Model.payment_types != null && PaymentTypes.Model.Count > 0)
            {
                return true;
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Built on first read; PaymentTypesVM replaces a null collection with its own empty one,
        /// while Model.payment_types itself stays null.
        /// </summary>
        public PaymentTypesVM PaymentTypes
        {
            get
            {
                if (mPaymentTypes == null)
                {
                    mPaymentTypes = new PaymentTypesVM(Model.payment_types);
                }
                return mPaymentTypes;
            }
            set
            {
                mPaymentTypes = value;
                ThrowPropertyChangedEvent("PaymentTypes");
            }
        }
    }
}
