/*
 * Wraps a ForeignCurrncyPaymentMeasure without setting its own caption. The caption therefore
 * comes from APaymentTypeMeasureVM, which uses the individual payment type name when present and
 * the cash-flow type otherwise. ToDataTransferObject returns the stored model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class ForeignCurrencyPaymentMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<ForeignCurrncyPaymentMeasure>
	{
		public ForeignCurrencyPaymentMeasureVM(ForeignCurrncyPaymentMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
		}

		public ForeignCurrncyPaymentMeasure Model { get; set; }

		public void SetValues(ForeignCurrncyPaymentMeasure pModel)
		{
			Model = pModel;
		}

		public ForeignCurrncyPaymentMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
