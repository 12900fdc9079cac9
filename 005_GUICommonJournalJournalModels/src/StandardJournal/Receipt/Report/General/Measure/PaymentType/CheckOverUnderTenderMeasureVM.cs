/*
 * Wraps a CheckOverUnderTenderMeasure and overrides the inherited caption with "Scheck
 * überzahlung". SetValues stores its argument without a null check, so with null input
 * ToDataTransferObject also returns null.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class CheckOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CheckOverUnderTenderMeasure>
	{
		public CheckOverUnderTenderMeasureVM(CheckOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			Caption = "Scheck überzahlung";
		}

		public CheckOverUnderTenderMeasure Model { get; set; }

		public void SetValues(CheckOverUnderTenderMeasure pModel)
		{
			Model = pModel;
		}

		public CheckOverUnderTenderMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
