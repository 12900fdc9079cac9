/*
 * Wraps an urgent-PLU report model with the caption UrgentPLU. SetValues stores the model exactly
 * as given, and ToDataTransferObject hands back that same instance.
 */
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.Common; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu; 
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.UrgentPlu {
	public class UrgentPluReportVM : AReportVM, IConvertableViewModel<UrgentPluReport> {
		
		#region Construction
			public UrgentPluReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu.UrgentPluReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
			
			this.SetValues(pModel);
			this.SetReceiptCaption("UrgentPLU");
			
		}
		#endregion
		
		#region Properties
		public UrgentPluReport Model { get; set; }
		#endregion
		
		#region Methods
			public void SetValues(UrgentPluReport pModel) {
				// Unlike the PLU report, a null model is not replaced here, so Model and the
				// returned object can be null.
				this.Model = pModel;
			}
			
			public UrgentPluReport ToDataTransferObject() {
				return this.Model;
			}
		#endregion
	}
}
