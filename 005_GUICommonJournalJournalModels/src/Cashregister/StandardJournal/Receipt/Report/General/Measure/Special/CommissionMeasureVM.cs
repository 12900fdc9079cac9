/*
 * Wraps a CommissionMeasure for display. The class is internal, so only code in the same assembly
 * can create it. It stores the model through SetValues, sets a fixed caption after the
 * ASpecialMeasureVM constructor, and returns the stored model from ToDataTransferObject.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
   internal class CommissionMeasureVM : ASpecialMeasureVM, IConvertableViewModel<CommissionMeasure>
   {
      public CommissionMeasureVM(CommissionMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         Caption = "Kommission";
      }

      public CommissionMeasure Model { get; set; }

      public void SetValues(CommissionMeasure pModel)
      {
         Model = pModel;
      }

      public CommissionMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
