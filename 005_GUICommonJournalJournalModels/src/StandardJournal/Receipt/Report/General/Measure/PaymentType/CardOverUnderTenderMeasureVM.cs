/*
 * Wraps a CardOverUnderTenderMeasure. The constructor chain first runs the payment-type caption
 * logic and the over/under-tender SetMeasureCaption call, and then sets Caption to
 * "Kartenüberzahlung". ToDataTransferObject returns the instance that SetValues stored.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class CardOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CardOverUnderTenderMeasure>
	{
		public CardOverUnderTenderMeasureVM(CardOverUnderTenderMeasure pDto, AReportWithMeasuresVM pOwner) :
			base(pDto, pOwner)
		{
			SetValues(pDto);
			Caption = "Kartenüberzahlung";
		}

		public CardOverUnderTenderMeasure Model { get; set; }

		public void SetValues(CardOverUnderTenderMeasure pModel)
		{
			Model = pModel;
		}

		public CardOverUnderTenderMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
