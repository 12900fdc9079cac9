/*
 * Wraps a GenericPaymentTypeMeasure and keeps the caption that APaymentTypeMeasureVM derived from
 * the model. SetValues stores the reference as given, null included, and ToDataTransferObject
 * returns it unchanged.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class GenericPaymentTypeMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<GenericPaymentTypeMeasure>
	{
		public GenericPaymentTypeMeasureVM(GenericPaymentTypeMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
		}

		public GenericPaymentTypeMeasure Model { get; set; }

		public void SetValues(GenericPaymentTypeMeasure pModel)
		{
			Model = pModel;
		}

		public GenericPaymentTypeMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
