/*
 * Wraps a CreditOverUnderTenderMeasure for display. The constructor stores the model through
 * SetValues and then sets its own caption. ToDataTransferObject returns the model that is
 * currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class CreditOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CreditOverUnderTenderMeasure>
   {
      public CreditOverUnderTenderMeasureVM(CreditOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This is assigned after both base constructors, so it overwrites the caption
         // APaymentTypeMeasureVM derived from the model.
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
