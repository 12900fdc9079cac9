/*
 * Wraps a PLU report model for display. The constructor copies the model's amount and count totals
 * into notifying properties and sets the caption. The per-item list is built lazily from Model the
 * first time SinglePluReports is read. Because that list is cached, a later SetValues call
 * refreshes the totals but not the items, unless SinglePluReports is reassigned.
 * ToDataTransferObject returns the Model instance itself, creating an empty report if none is set.
 */
using System.Collections.ObjectModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.Common; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport.Single; 
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport {
	public class PluReportVM : AReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport> {
		
		#region Member Vars
			private ObservableCollection<PluReportSinglePluVM> mReportPlus;
		private decimal mAmountSum;
		private decimal mCountSum;
		#endregion
		#region Construction
			public PluReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
			
			// SetValues replaces a null model with an empty report, so Model is non-null once
			// construction finishes.
			this.SetValues(pModel);
			this.SetReceiptCaption("Artikelbericht");
			
		}
		#endregion
		
		#region Properties
			public decimal CountSum {
				get {
					return this.mCountSum;
				}
				set {
					this.mCountSum = value;
					this.ThrowPropertyChangedEvent("CountSum");
				}
			}

			public decimal AmountSum {
				get {
					return this.mAmountSum;
				}
				set {
					this.mAmountSum = value;
					this.ThrowPropertyChangedEvent("AmountSum");
				}
			}

			public ObservableCollection<PluReportSinglePluVM> SinglePluReports {
				get {
					// Built once on first read and cached. A null Model or a null SinglePlus gives
					// an empty list, and each item receives BelongsToJournal as its owner.
					if(this.mReportPlus == null) {
						this.mReportPlus = new ObservableCollection<PluReportSinglePluVM>();
						if(this.Model != null && this.Model.SinglePlus != null) {
							foreach(PluReportSinglePlu lSinglePlu in this.Model.SinglePlus) {
								this.mReportPlus.Add(new PluReportSinglePluVM(lSinglePlu, this.BelongsToJournal));
							}
						}
					}
					return this.mReportPlus;
				}
				set {
					this.mReportPlus = value;
					this.ThrowPropertyChangedEvent("SinglePluReports");
				}
			}

			public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport Model { get; set; }
		#endregion
		
		#region Methods
			public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport pModel) {
				// Null input becomes a fresh empty report, so both totals come from that empty
				// model instead of throwing.
				if(pModel == null) {
					pModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport();
				} 
				this.Model = pModel;
				this.AmountSum = this.Model.SumAmount;
				this.CountSum = this.Model.SumCount;
			}
			
			public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport ToDataTransferObject() {
				// Covers the case where Model was set to null through its public setter after
				// construction.
				if(this.Model == null) {
					this.Model = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.PluReport() ;
				}
				return this.Model;
			}
		#endregion
	}
}
