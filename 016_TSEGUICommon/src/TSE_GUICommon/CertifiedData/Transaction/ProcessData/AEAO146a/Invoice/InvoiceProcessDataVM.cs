/*
 * Wraps an InvoiceProcessData record for the UI as a DSFinVK process type plus bindable payment
 * and tax lists. SetValues loads the record into these children, and ToDataTransferObject writes
 * them back into the same record. Merge, AddPosition and CancelAll change the totals, with taxes
 * keyed by rate and payments by payment type. Model holds the record itself, shared with the
 * caller that passed it in.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Order.Positions;
using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Payment;
using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Taxes;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice {
    public class InvoiceProcessDataVM : AProcessDataVM
        , IConvertableViewModel<InvoiceProcessData> {
        private PaymentListVM mPaymentList;
        private TaxAmountsVM mTaxAmounts;
        private DSFinVKProcessType mDsFinVkProcessType;

        public InvoiceProcessDataVM(InvoiceProcessData pModel) : base(pModel) {
            this.SetValues(pModel);
        }

        /// <summary>
        /// The other's ToDataTransferObject flushes its values and returns its own Model, so both
        /// view models wrap the same InvoiceProcessData.
        /// </summary>
        private InvoiceProcessDataVM(InvoiceProcessDataVM pModel) : this(pModel.ToDataTransferObject())  {
        }

        public DSFinVKProcessType DSFinVKProcessType {
            get => mDsFinVkProcessType;
            set {
                mDsFinVkProcessType = value;
                ThrowPropertyChangedEvent("DSFinVKProcessType");
            }
        }

        public PaymentListVM PaymentList {
            get {
                if (mPaymentList == null) {
                    mPaymentList = new PaymentListVM(Model.PaymentAmounts);
                }
                return mPaymentList;
            }
            set {
                mPaymentList = value;
                ThrowPropertyChangedEvent("PaymentList");
            }
        }

        public TaxAmountsVM TaxAmounts {
            get {
                if (mTaxAmounts == null) {
                    mTaxAmounts = new TaxAmountsVM(Model.Taxes);
                }
                return mTaxAmounts;
            }
            set {
                mTaxAmounts = value;
                ThrowPropertyChangedEvent("TaxAmounts");
            }
        }

        /// <summary>
        /// Model and DSFinVKProcessType keep their values; the record gets the empty lists only
        /// when ToDataTransferObject writes them back.
        /// </summary>
        public override void Clear() {
            PaymentList = new PaymentListVM();
            TaxAmounts = new TaxAmountsVM();
        }

        public InvoiceProcessData Model { get; set; }

        /// <summary>
        /// A null record becomes a new empty InvoiceProcessData, so Model is non-null afterwards
        /// and the lazy getters can read from it.
        /// </summary>
        public void SetValues(InvoiceProcessData pModel) {
            if (pModel == null) {
                pModel = new InvoiceProcessData();
            }
            Model = pModel;
            DSFinVKProcessType = pModel.DSFinVKProcessType;
            PaymentList = new PaymentListVM(Model.PaymentAmounts);
            TaxAmounts = new TaxAmountsVM(Model.Taxes);
        }

        public InvoiceProcessData ToDataTransferObject() {
            if (TaxAmounts != null) {
                Model.Taxes = TaxAmounts.ToDataTransferObject();
            }
            if (PaymentList != null) {
                Model.PaymentAmounts = PaymentList.ToDataTransferObject();
            }
            Model.DSFinVKProcessType = DSFinVKProcessType;
            return Model;
        }

        public override string ToString() {
            return ToDataTransferObject().ToString();
        }


        /// <summary>
        /// Any other AProcessDataVM subclass is ignored. Rates missing here take over the other
        /// list's TaxAmountVM objects themselves, not copies.
        /// </summary>
        public override void Merge(AProcessDataVM pOther) {
            var otherInvoiceProcessDataVM = pOther as InvoiceProcessDataVM;
            if (otherInvoiceProcessDataVM != null) {
                TaxAmounts.AddOrAggregate(otherInvoiceProcessDataVM.TaxAmounts);
                PaymentList.AddOrAggregate(otherInvoiceProcessDataVM.PaymentList);
            }
        }

        /// <summary>
        /// For example, price 2.50 × quantity 3 = 7.50 is added to the rate-19 line, or opens one
        /// if there is none; payments are not touched.
        /// </summary>
        public void AddPosition(PositionVM samplePosition, int pTaxRate) {
            var totalPrice = samplePosition.PricePerUnit * samplePosition.Amount;
            TaxAmounts.AddOrAggregate(pTaxRate, totalPrice);
        }

        /// <summary>
        /// Positions that cancel out, such as 7.50 and -7.50, count as none.
        /// </summary>
        public bool HasPositions() {
            return this.TaxAmounts != null && TaxAmounts.GetTotalSum() != 0;
        }

        /// <summary>
        /// Builds a new invoice that holds only the negated amounts; this invoice keeps its own.
        /// </summary>
        public InvoiceProcessDataVM CancelAll() {
            var result = new InvoiceProcessDataVM(new InvoiceProcessData());
            if (TaxAmounts != null) {
                // TaxAmountsVM.CancelAll also appends the negated lines to the list it runs on, so
                // it runs on a copy rebuilt from the DTO; run on TaxAmounts directly it would
                // bring this invoice's tax total to zero.
                TaxAmountsVM cancelTaxes = new TaxAmountsVM(TaxAmounts.ToDataTransferObject()).CancelAll();
                result.TaxAmounts.AddRange(cancelTaxes);
            }
            if (PaymentList != null) {
                PaymentListVM cancelPaymentList = new PaymentListVM(PaymentList.ToDataTransferObject()).CancelAll();
                result.PaymentList.AddRange(cancelPaymentList);
            }
            return result;
        }
    }
}
