using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Payment {
    /// <summary>
    /// List of payment amounts, with at most one entry per payment type when filled by
    /// AddOrAggregate.
    /// </summary>
    public class PaymentListVM : ListVM<PaymentAmountVM>, IConvertableViewModel<PaymentAmounts> {
        private RelayCommand mAdd;

        public PaymentListVM(PaymentAmounts pModel) {
            SetValues(pModel);
        }

        public PaymentListVM() {
            SetValues(null);
        }


        public PaymentAmounts Model { get; set; }

        public void SetValues(PaymentAmounts pModel) {
            if (pModel == null) {
                pModel = new PaymentAmounts();
            }
            Model = pModel;
            // Appends to any existing items rather than replacing them.
            foreach (var amount in Model) {
                Add(new PaymentAmountVM(amount));
            }
        }

        public PaymentAmounts ToDataTransferObject() {
            if (Model == null) {
                Model = new PaymentAmounts();;
            }
            // Clears and refills the model, so removed items disappear. Unlike the tax list, Items
            // is not checked for null.
            Model.Clear();
            foreach (var model in Items) {
                Model.Add(model.ToDataTransferObject());
            }
            return Model;
        }

        public RelayCommand AddNewCommand {
            get {
                if (mAdd == null) {
                    mAdd = new RelayCommand(AddCommandExecute, AddCommandCanExecute);
                }
                return mAdd;
            }
        }

        private void AddCommandExecute(object obj) {
            Add(new PaymentAmountVM());
        }

        private bool AddCommandCanExecute(object obj) {
            return true;
        }

        public void AddOrAggregate(PaymentListVM pOther) {
            foreach (var paymentAmount in pOther.Items) {
                AddOrAggregate(paymentAmount);
            }
        }

        /// <summary>
        /// Books a bare amount under payment type Wert_1.
        /// </summary>
        public void AddOrAggregate(decimal pAmount) {
            var defaultPaymentAmount = new PaymentAmountVM(new PaymentAmount() {
                PaymentType = DSFinVKPaymentType.Wert_1,
                Amount = pAmount
            });
            AddOrAggregate(defaultPaymentAmount);
        }

        /// <summary>
        /// A new type stores the passed instance itself; an existing type only has its amount
        /// increased.
        /// </summary>
        public void AddOrAggregate(PaymentAmountVM paymentAmountVM) {

            var foundAmount = GetAmountByPaymentType(paymentAmountVM.PaymentType);
            if (foundAmount == null) {
                Add(paymentAmountVM);
            } else {
                foundAmount.AddValue(paymentAmountVM.Amount);
            }
        }

        public void AddRange(PaymentListVM paymentAmounts) {
            if (paymentAmounts != null) {
                if (Items == null) {
                    SetEmptyList();
                }
                // Appends the instances without merging, so types may repeat.
                Items.AddRange(paymentAmounts.Items);
            }
        }

        private void SetEmptyList() {
            Items = new System.Collections.ObjectModel.ObservableCollection<PaymentAmountVM>();
        }

        public PaymentAmountVM GetAmountByPaymentType(
            PaymentAmountVM paymentAmount) {
           return GetAmountByPaymentType(paymentAmount.PaymentType);
        }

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

        /// <summary>
        /// Unlike the tax list, the reversed copies are not added to this list; only the result
        /// holds them. Returns null when there are no items.
        /// </summary>
        public PaymentListVM CancelAll() {
            if (Items != null) {
                PaymentListVM result = new PaymentListVM();
                foreach (var paymentAmount in Items) {
                    PaymentAmountVM reversedPayment = new PaymentAmountVM(paymentAmount);
                    reversedPayment.ReverseValues();
                    result.Add(reversedPayment);
                }
                return result;    
            }
            return null;
            
        }
    }
}
