/*
 * Wraps a PayoutMeasure for display under the fixed caption "Auszahlung", which is set after the
 * base constructor runs. The model is stored by SetValues, and ToDataTransferObject returns that
 * same reference, not a copy.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
	public class PayoutMeasureVM : APayinPayoutMeasureVM, IConvertableViewModel<PayoutMeasure>
	{
		public PayoutMeasureVM(PayoutMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			Caption = "Auszahlung";
		}

		public PayoutMeasure Model { get; set; }

		public void SetValues(PayoutMeasure pModel)
		{
			Model = pModel;
		}

		public PayoutMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
