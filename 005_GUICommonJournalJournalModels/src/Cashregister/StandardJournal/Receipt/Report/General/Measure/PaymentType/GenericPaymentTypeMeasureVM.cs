/*
 * Wraps a GenericPaymentTypeMeasure for display. It stores the model through SetValues and keeps
 * the caption APaymentTypeMeasureVM derived from it: the individual payment-type name if present,
 * otherwise the CashflowType name. ToDataTransferObject returns the model that is currently
 * stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class GenericPaymentTypeMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<GenericPaymentTypeMeasure>
   {
      public GenericPaymentTypeMeasureVM(GenericPaymentTypeMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
      }

      public GenericPaymentTypeMeasure Model { get; set; }

      public void SetValues(GenericPaymentTypeMeasure pModel)
      {
         Model = pModel;
      }

      public GenericPaymentTypeMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
