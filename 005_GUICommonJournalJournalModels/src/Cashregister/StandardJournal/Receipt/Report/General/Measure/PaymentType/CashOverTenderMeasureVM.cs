/*
 * Wraps a CashOverUnderTenderMeasure for display. The constructor stores the model, with a null
 * default, and passes its label to SetMeasureCaption instead of assigning Caption.
 * ToDataTransferObject returns the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class CashOverTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CashOverUnderTenderMeasure>
   {
      public CashOverTenderMeasureVM(CashOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // Caption itself is not assigned here, unlike the card, check, coupon and credit
         // variants, so it keeps whatever the base constructors left.
         SetMeasureCaption("Überzahlung: Bar");
      }

      public CashOverUnderTenderMeasure Model { get; set; }

      public void SetValues(CashOverUnderTenderMeasure pModel)
      {
         // A null argument becomes a new empty CashOverUnderTenderMeasure, so Model is never null
         // after SetValues.
         if (pModel ==null)
            pModel = new CashOverUnderTenderMeasure();
         Model = pModel;
      }

      public CashOverUnderTenderMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
