/*
 * Wraps a CashOverUnderTenderMeasure and keeps Model non-null after construction by substituting
 * an empty measure for a null argument. The caption is set through SetMeasureCaption rather than
 * by assigning Caption directly.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	public class CashOverTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CashOverUnderTenderMeasure>
	{
		public CashOverTenderMeasureVM(CashOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			SetMeasureCaption("Überzahlung: Bar");
		}

		public CashOverUnderTenderMeasure Model { get; set; }

		public void SetValues(CashOverUnderTenderMeasure pModel)
		{
			// The base constructors still received the original argument. With null input, the
			// base therefore takes its unknown-model caption path while Model holds the new empty
			// instance.
			if (pModel == null)
			{
				pModel = new CashOverUnderTenderMeasure();
			}

			Model = pModel;
		}

		public CashOverUnderTenderMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
