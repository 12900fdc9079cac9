/*
 * Wraps a CheckOverUnderTenderMeasure for display. The constructor stores the model through
 * SetValues and then sets its own caption. ToDataTransferObject returns the model that is
 * currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class CheckOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CheckOverUnderTenderMeasure>
   {
      public CheckOverUnderTenderMeasureVM(CheckOverUnderTenderMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This is assigned after both base constructors, so it replaces any caption derived from
         // the cashflow type or individual name.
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
