/*
 * Wraps a CouponOverUnderTenderMeasure for display. The class is internal, so only code in the
 * same assembly can create it. The constructor stores the model and then sets its own caption.
 * ToDataTransferObject returns the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   internal class CouponOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CouponOverUnderTenderMeasure>
   {
      public CouponOverUnderTenderMeasureVM(CouponOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
          SetValues(pModel);
         // This runs after the base constructors, so it replaces the caption derived from the
         // cashflow type or the individual name.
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
