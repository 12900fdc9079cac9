/*
 * Wraps a CreditOverUnderTenderMeasure and, after the base constructors have set their captions,
 * replaces the caption with "Kreditüberzahlung". SetValues stores the model unchanged, and
 * ToDataTransferObject returns that same reference.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class CreditOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CreditOverUnderTenderMeasure>
	{
		public CreditOverUnderTenderMeasureVM(CreditOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			Caption = "Kreditüberzahlung";
		}

		public CreditOverUnderTenderMeasure Model { get; set; }

		public void SetValues(CreditOverUnderTenderMeasure pModel)
		{
			Model = pModel;
		}

		public CreditOverUnderTenderMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
