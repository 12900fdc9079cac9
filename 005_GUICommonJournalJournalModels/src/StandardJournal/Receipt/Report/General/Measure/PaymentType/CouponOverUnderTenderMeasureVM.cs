/*
 * Wraps a CouponOverUnderTenderMeasure under the caption "Gutschein Überzahlung". The class is
 * internal, so only code in the same assembly can create it. ToDataTransferObject hands back the
 * reference that SetValues stored.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
	internal class CouponOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CouponOverUnderTenderMeasure>
	{
		public CouponOverUnderTenderMeasureVM(CouponOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) :
			base(pModel, pOwner)
		{
			SetValues(pModel);
			Caption = "Gutschein Überzahlung";
		}

		public CouponOverUnderTenderMeasure Model { get; set; }

		public void SetValues(CouponOverUnderTenderMeasure pModel)
		{
			Model = pModel;
		}

		public CouponOverUnderTenderMeasure ToDataTransferObject()
		{
			return Model;
		}
	}
}
