/*
 * Holds one payment line (payment type, amount, currency) as a bindable view model that reads from
 * and writes back to a PaymentAmount record. Every setter raises a change notification, and
 * AddValue and ReverseValues let the payment list sum entries of one type or negate them for a
 * cancellation.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Payment {
    public class PaymentAmountVM : ABaseVM, IConvertableViewModel<PaymentAmount> {
        private DSFinVKPaymentType mPaymentType;
        private decimal mAmount;
        private CurrencyCodes mCurrency;

        public PaymentAmountVM(PaymentAmount pModel) {
            this.Currency = CurrencyCodes.EUR;
            SetValues(pModel);
        }

        /// <summary>
        /// Copies the three values but not Model, so the copy's ToDataTransferObject builds its own
        /// PaymentAmount instead of writing into the source's; a null source leaves every value at
        /// its default.
        /// </summary>
        public PaymentAmountVM(PaymentAmountVM pOther) {
            if (pOther == null) {
                return;
            }
            this.PaymentType = pOther.PaymentType;
            this.Amount = pOther.Amount;
            this.Currency = pOther.Currency;
        }

        public PaymentAmountVM() { }

        public DSFinVKPaymentType PaymentType {
            get => mPaymentType;
            set {
                mPaymentType = value;
                ThrowPropertyChangedEvent("PaymentType");
            }
        }

        public decimal Amount {
            get => mAmount;
            set {
                mAmount = value;
                ThrowPropertyChangedEvent("Amount");
            }
        }

        public CurrencyCodes Currency {
            get => mCurrency;
            set {
                mCurrency = value;
                ThrowPropertyChangedEvent("Currency");
            }
        }

        public PaymentAmount Model { get; set; }

        public void SetValues(PaymentAmount pModel) {
            if (pModel == null) {
                pModel = new PaymentAmount();
            }
            Model = pModel;
            Amount = pModel.Amount;
            PaymentType = pModel.PaymentType;
            Currency = pModel.CurrencyCode;
        }

        /// <summary>
        /// Writes into the stored record and returns that same instance; only a view model without
        /// one gets a fresh PaymentAmount.
        /// </summary>
        public PaymentAmount ToDataTransferObject() {
            if (Model == null) {
                Model = new PaymentAmount();
            }
            Model.Amount = Amount;
            Model.PaymentType = PaymentType;
            Model.CurrencyCode = Currency;
            return Model;
        }

        public void AddValue(decimal pAmount) {
            Amount += pAmount;
        }

        /// <summary>
        /// Negates only Amount, e.g. 12.30 becomes -12.30; type and currency stay.
        /// </summary>
        public void ReverseValues() {
            Amount *= -1;
        }
    }
}
