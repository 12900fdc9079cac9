/*
 * Base for cash pay-in and pay-out measure view models. The constructor takes the caption from the
 * model's individual name when one is present. Otherwise it uses a generic label, and subclasses
 * then swap that label for their own through SetStandardCaptionIfNotSet.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
   public abstract class APayinPayoutMeasureVM : AMeasureWithCounterVM
   {
      /// <summary>
      /// This is true only when the constructor took the caption from IndividualName. It keeps that
      /// name from being replaced by a subclass's standard caption.
      /// </summary>
      private bool IndividualCaptionSet { get; set; }

      protected APayinPayoutMeasureVM(APayinPayoutMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         // pModel must not be null, because IndividualName is read here without a check.
         if (!string.IsNullOrEmpty(pModel.IndividualName))
         {
            Caption = pModel.IndividualName;
            IndividualCaptionSet = true;
         }
         else
         {
            Caption = "Ein- / Auszahlung";
         }
      }

      /// <summary>
      /// Example: with an empty IndividualName, the caption "Ein- / Auszahlung" is replaced by the
      /// standard caption. With a name such as "Kasse 2", that name stays unless Caption has become
      /// empty in the meantime.
      /// </summary>
      protected void SetStandardCaptionIfNotSet(string pStandardCaption)
      {
         if (string.IsNullOrEmpty(Caption) || !IndividualCaptionSet)
         {
            Caption = pStandardCaption;
         }
      }

   }
}
