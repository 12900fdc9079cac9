/*
 * Summarises a sales clear receipt for display by aggregating the receipts it cleared. Tax rates
 * and payments are totalled, ReverseValues is applied to each, and the results are wrapped in
 * child view models. The gross total and the receipt count become formatted strings. All values
 * are computed once in SetValues, and the properties only hold them and notify bindings. When
 * ClearedReceipts is null, Taxes, Payment, ClearedTurnover and ReceiptCount are left untouched.
 */
using GUI_Common_Journal.Common; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Taxes;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment;
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.SalesClear {
	public class SalesClearReceiptVM : ServiceReceiptVM, IConvertableViewModel<SalesClearReceipt> {

		#region Member Vars

			private string mClearedTurnover;
			private string mReceiptCount;
			private TaxrateListVM mTaxes;
			private PaymentVM mPayment;
			
		#endregion
		
		#region Construction

			public SalesClearReceiptVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear.SalesClearReceipt pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
				this.SetValues(pModel);
				this.SetReceiptCaption("Umsatzlöschung");
			}

		#endregion

		#region Properties
			public TaxrateListVM Taxes {
				get {
					return this.mTaxes;
				}
				set {
					this.mTaxes = value;
					this.ThrowPropertyChangedEvent("Taxes");
				}
			}

			public PaymentVM Payment {
				get {
					return this.mPayment;
				}
				set {
					this.mPayment = value;
					this.ThrowPropertyChangedEvent("Payment");
				}
			}

			public string ClearedTurnover {
				get {
					return this.mClearedTurnover;
				}
				set {
					this.mClearedTurnover = value;
					this.ThrowPropertyChangedEvent("ClearedTurnover");
				}
			}

			public string ReceiptCount {
				get {
					return this.mReceiptCount;
				}
				set {
					this.mReceiptCount = value;
					this.ThrowPropertyChangedEvent("ReceiptCount");
				}
			}

			public SalesClearReceipt Model { get; set; }
		#endregion

		#region Methods
			public void SetValues(SalesClearReceipt pModel) {
				if (pModel == null) {
					pModel = new SalesClearReceipt();
				}
				this.Model = pModel;
				// Stays 0 when no tax list comes back, so the turnover then shows as a zero
				// currency amount.
				decimal lGrossAmount = 0;
				if(this.Model.ClearedReceipts != null) {
					TaxrateList lTaxrates = this.Model.ClearedReceipts.GetAggregatedTaxesByReceipts(false, false);
					if(lTaxrates != null) {
						// Values are reversed before the gross total is taken, so ClearedTurnover
						// reflects the reversed figures.
						lTaxrates.ReverseValues();
						lGrossAmount = lTaxrates.GetTotalGrossAmount();
        }
					ReceiptPayment lPayment = this.Model.ClearedReceipts.GetAggregatedPaymentByCashflowType(false);
					if(lPayment != null) {
						// The payment aggregate is reversed the same way as the taxes, and only
						// when one was returned.
						lPayment.ReverseValues();
					}
                
					// Both wrappers receive the aggregates even when these are null, and they are
					// given no owner.
					this.Taxes = new TaxrateListVM(lTaxrates, null);
					this.Payment = new PaymentVM(lPayment, null);
					
					// Formatted with the current culture's currency format.
					this.ClearedTurnover = lGrossAmount.ToString("C");
					// The number of cleared receipts, e.g. three cleared receipts show as "3".
					this.ReceiptCount = this.Model.ClearedReceipts.Count.ToString();
				}
			}

			public SalesClearReceipt ToDataTransferObject() {
				if (this.Model == null) {
					this.Model = new SalesClearReceipt();
				}
				return this.Model;
			}
		#endregion
	}
}
