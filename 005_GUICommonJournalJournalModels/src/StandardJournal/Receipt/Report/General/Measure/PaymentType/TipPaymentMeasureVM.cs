/*
 * Wraps a TipPaymentMeasure and replaces the caption derived from the model with "Zahlung
 * Trinkgeld". The model is held in Model, and the same instance comes back from
 * ToDataTransferObject.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class TipPaymentMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<TipPaymentMeasure>
	{
		public TipPaymentMeasureVM(TipPaymentMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			Caption = "Zahlung Trinkgeld";
		}

		public TipPaymentMeasure Model { get; set; }

		public void SetValues(TipPaymentMeasure pModel)
		{
			Model = pModel;
		}

		public TipPaymentMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
