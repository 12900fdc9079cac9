/*
 * Wraps an AllPaymentTypesMeasure. The caption that APaymentTypeMeasureVM derived from the model
 * is replaced by "Alle Zahlarten", and ToDataTransferObject returns the model that SetValues
 * stored.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class AllPaymentMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<AllPaymentTypesMeasure>
	{
		public AllPaymentMeasureVM(AllPaymentTypesMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			Caption = "Alle Zahlarten";
		}

		public AllPaymentTypesMeasure Model { get; set; }

		public void SetValues(AllPaymentTypesMeasure pModel)
		{
			Model = pModel;
		}

		public AllPaymentTypesMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
