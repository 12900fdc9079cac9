/*
 * Wraps an AllPaymentTypesMeasure for display. The constructor stores the model through SetValues
 * and then sets a fixed caption. ToDataTransferObject returns the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class AllPaymentMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<AllPaymentTypesMeasure>
   {
      public AllPaymentMeasureVM(AllPaymentTypesMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This overwrites the caption the base constructor derived from CashflowType or
         // IndividualPaymentTypeName, so this measure always shows the same label.
         Caption = "Alle Zahlarten";
      }

      public AllPaymentTypesMeasure Model { get; set; }

      public void SetValues(AllPaymentTypesMeasure pModel)
      {
         Model = pModel;
      }

      public AllPaymentTypesMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
