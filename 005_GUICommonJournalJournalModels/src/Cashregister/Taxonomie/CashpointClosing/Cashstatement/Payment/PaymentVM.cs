/*
 * Presents the payment part of a cash statement. SetValues stores the model and formats its cash
 * and full amounts as currency strings. The currency-amount and payment-type list view models are
 * built lazily from the model on first access. GetFullAmount and AnythingSet read the payment
 * types and feed the summary and visibility check of the cash statement view model.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.Types;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment
{
    public class PaymentVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment>
    {
        #region Private properties

        private PaymentTypesVM mPaymentTypes;
        private CurrencyAmountsVM mCurrencyAmounts;

        #endregion

        #region Constructors

        public PaymentVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment pModel)
        {
            SetValues(pModel);
        }

        public string CashAmounts { get; set; }
        public string FullAmounts { get; set; }
        public CurrencyAmountsVM CurrencyAmounts
        {
            get
            {
                if (mCurrencyAmounts == null)
                    mCurrencyAmounts = new CurrencyAmountsVM(Model.cash_amounts_by_currency);

                return mCurrencyAmounts;
            }
            set
            {
                mCurrencyAmounts = value;
                ThrowPropertyChangedEvent("CurrencyAmounts");
            }
        }
        public PaymentTypesVM PaymentTypes
        {
            get
            {
                if (mPaymentTypes == null)
                    mPaymentTypes = new PaymentTypesVM(Model.payment_types);
                return mPaymentTypes;
            }
            set
            {
                mPaymentTypes = value;
                ThrowPropertyChangedEvent("PaymentTypes");
            }
        }

        #endregion

        #region Public methods

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment pModel)
        {
            // Null is replaced by an empty payment, so the lazy getters, GetFullAmount and
            // AnythingSet can dereference Model.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment();

            Model = pModel;

            // Formatted once with the current culture's currency format; these strings are not
            // refreshed if the model amounts change later.
            CashAmounts = Model.cash_amount.ToString("C");
            FullAmounts = Model.full_amount.ToString("C");
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Adds the amount of each non-null payment type and ignores cash_amount and full_amount.
        /// For example, types of 20.00 and 5.50 give 25.50, and a null list gives 0.
        /// </summary>
        public decimal GetFullAmount()
        {
            decimal fullAmount = 0;
            if (Model.payment_types != null)
            {
                foreach (var lPaymentType in Model.payment_types)
                {
                    if (lPaymentType != null)
                        fullAmount += lPaymentType.amount;
                }
            }
            return fullAmount;
        }

        public bool AnythingSet()
        {
            // Reading PaymentTypes builds its view model if needed. With a non-null payment_types,
            // that view model wraps the same collection, so this checks whether the collection has
            // at least one entry.
            if (Model.payment_types != null && PaymentTypes.Model.Count > 0)
                return true;

            return false;
        }

        #endregion
    }
}
