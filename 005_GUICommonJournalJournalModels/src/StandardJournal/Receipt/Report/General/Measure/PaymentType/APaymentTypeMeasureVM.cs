/*
 * Sets the caption from the payment-type model. It uses the cash-flow type name by default, uses
 * the individual payment type name when one is given, and uses "Unbekannte ZA" when no model is
 * passed.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public abstract class APaymentTypeMeasureVM : AMeasureWithCounterVM
	{
		protected APaymentTypeMeasureVM(APaymentTypeMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			if (pModel != null)
			{
				Caption = pModel.CashflowType.ToString();

				// A null or empty individual name keeps the CashflowType text. For example, an
				// empty name leaves the caption as the enum member's name.
				if (string.IsNullOrEmpty(pModel.IndividualPaymentTypeName) == false)
				{
					Caption = pModel.IndividualPaymentTypeName;
				}
			}
			else
			{
				Caption = "Unbekannte ZA";
			}
		}
	}
}
