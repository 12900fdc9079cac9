/*
 * Wraps a ChangeInMeasure for display. It stores the model through SetValues and, unless the model
 * carries an individual name, labels it as a change deposit. ToDataTransferObject returns the
 * model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
   public class ChangeInMeasureVM : APayinPayoutMeasureVM, IConvertableViewModel<ChangeInMeasure>
   {
      public ChangeInMeasureVM(ChangeInMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // An IndividualName on the model wins over this label, because the base constructor
         // already applied that name and marked it as set.
         SetStandardCaptionIfNotSet("Wechselgeld-Einlage");
      }

      public ChangeInMeasure Model { get; set; }

      public void SetValues(ChangeInMeasure pModel)
      {
         Model = pModel;
      }

      public ChangeInMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
