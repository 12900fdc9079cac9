/*
 * Shared base for the over- and under-tender view models. The payment-type base picks a caption
 * from the model first, and then this constructor passes a fixed text to SetMeasureCaption.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public abstract class AOverUnderTenderMeasureVM : APaymentTypeMeasureVM
	{
		protected AOverUnderTenderMeasureVM(AOverUnderTender pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetMeasureCaption("Über oder Unterzahlung");
		}
	}
}
