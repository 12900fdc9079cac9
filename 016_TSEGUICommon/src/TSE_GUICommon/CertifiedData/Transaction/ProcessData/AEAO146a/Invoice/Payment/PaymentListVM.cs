/*
 * Keeps one payment entry per payment type: a new amount is added onto the first entry of the same
 * type, or appended as a new entry when none exists.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Payment {
    public partial class PaymentListVM : ListVM<PaymentAmountVM>, IConvertableViewModel<PaymentAmounts> {

        /// <summary>
        /// Books a bare amount under payment type Bar.
        /// </summary>
        public void AddOrAggregate(decimal pAmount) {
            var defaultPaymentAmount = new PaymentAmountVM(new PaymentAmount() {
                PaymentType = DSFinVKPaymentType.Bar,
                Amount = pAmount
            });
            AddOrAggregate(defaultPaymentAmount);
        }

        /// <summary>
        /// The passed view model itself is appended when its type is new, so later aggregation
        /// changes that object; currency is not compared, e.g. Bar 10 then Bar 5 gives one Bar
        /// entry of 15.
        /// </summary>
        public void AddOrAggregate(PaymentAmountVM paymentAmountVM) {

            var foundAmount = GetAmountByPaymentType(paymentAmountVM.PaymentType);
            if (foundAmount == null) {
                Add(paymentAmountVM);
            } else {
                foundAmount.AddValue(paymentAmountVM.Amount);
            }
        }

        public PaymentAmountVM GetAmountByPaymentType(
            PaymentAmountVM paymentAmount) {
           return GetAmountByPaymentType(paymentAmount.PaymentType);
        }

        /// <summary>
        /// Returns the first match, or null when there is no Items collection or no entry of that
        /// type.
        /// </summary>
        public PaymentAmountVM GetAmountByPaymentType(DSFinVKPaymentType pPaymentType) {
            if (Items != null) {
                foreach (PaymentAmountVM amountVM in Items) {
                    if (amountVM.PaymentType == pPaymentType) {
                        return amountVM;
                    }
                }
            }
            return null;
        }

    }
}
