/*
 * Presents one PLU line of a report. SetValues formats the model's ID, name, count and amount into
 * display strings, and PriceLevel lazily wraps the model's price levels. SetZeroSkip first makes
 * the item and all of its levels visible. When skipping is requested, it then hides either the
 * whole item if it is zero, or only the zero levels under a nonzero item. Count and Amount raise
 * no change notification, so bindings see the values set at construction.
 */
using System; 
using System.Linq;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport; 
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport.Elements;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport.Single {
	public class PluReportSinglePluVM : AReportVM, IConvertableViewModel<PluReportSinglePlu> {
		#region Member Vars
			private PriceLevelListVM mPriceLevel;
			private string mPluCaption;
		#endregion
		#region Construction
			public PluReportSinglePluVM(PluReportSinglePlu pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
				this.SetValues(pModel);
			}
		#endregion
		#region Properties
			public string Count { get; set; }

			public string Amount { get; set; }

			public string PluCaption {
				get {
					return this.mPluCaption;
				}
				set {
					this.mPluCaption = value;
					this.ThrowPropertyChangedEvent("PluCaption");
				}
			}

			public PriceLevelListVM PriceLevel {
				get {
					// Cached after the first read; a null PriceLevel on the model gives an empty
					// list.
					if(this.mPriceLevel == null) {
						this.mPriceLevel = new PriceLevelListVM();
						if(this.Model.PriceLevel != null) {
							foreach(PluReportPriceLevel lLevel in this.Model.PriceLevel) {
								this.mPriceLevel.Add(new ReportPluPriceLevelVM(lLevel));
							}
						}
					}
					return this.mPriceLevel;
				}
				set {
					this.mPriceLevel = value;
					this.ThrowPropertyChangedEvent("PriceLevel");
				}
			}
			
			public PluReportSinglePlu Model { get; set; }
		#endregion
		#region Methods
			public void SetValues(PluReportSinglePlu pModel) {
				if (pModel == null) {
					pModel = new PluReportSinglePlu();
				}
				this.Model = pModel;

				// Example: PluID 12 and name Cola give "#12 Cola".
				this.PluCaption = "#" + this.Model.PluID.ToString() + " " + this.Model.PluName;
				// Count uses two decimals ("F2"), and Amount uses the current culture's currency
				// format, so the text depends on the thread culture.
				this.Count = this.Model.Count.ToString("F2");
				this.Amount = this.Model.Amount.ToString("C");
			}
			
			public PluReportSinglePlu ToDataTransferObject() {
				return this.Model;
			}

			public void SetZeroSkip(bool pValue){
				// Everything is made visible first, so that calling with false restores anything
				// an earlier call hid.
				this.SetVisible();
				foreach(ReportPluPriceLevelVM lZeroSkipLevel in  this.PriceLevel){
					lZeroSkipLevel.SetVisible();
				}
				if(pValue){
					// Count is treated as zero below 0.001 in magnitude: 0.0005 is skipped, while
					// 0.001 is kept. Amount must be exactly zero. Levels are checked only when the
					// item itself stays visible.
					if(this.Model.Amount == 0 && Math.Abs(this.Model.Count) < 0.001m){
						this.SetInvisible();
					}else{
						foreach(ReportPluPriceLevelVM lZeroSkipPriceLevel in this.PriceLevel){
							if(lZeroSkipPriceLevel.Model.Amount == 0 && Math.Abs(lZeroSkipPriceLevel.Model.Count) < 0.001m){
								lZeroSkipPriceLevel.SetInvisible();
							}
						}
					}
				}
			}
		#endregion
	}
}
