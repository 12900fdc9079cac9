/*
 * Wraps a TipPaymentMeasure for display. The constructor stores the model through SetValues and
 * then sets a fixed caption. ToDataTransferObject returns the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class TipPaymentMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<TipPaymentMeasure>
   {
      public TipPaymentMeasureVM(TipPaymentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This replaces the caption the base derived from CashflowType or
         // IndividualPaymentTypeName, so tip measures always share one label.
         Caption = "Zahlung Trinkgeld";
      }

      public TipPaymentMeasure Model { get; set; }

      public void SetValues(TipPaymentMeasure pModel)
      {
         Model = pModel;
      }

      public TipPaymentMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
