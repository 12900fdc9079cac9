using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax
{
    /// <summary>
    /// Wraps the measure that covers all tax rates together.
    /// </summary>
    public class WithAllTaxesMeasureVM : ATaxMeasureVM,
                                         IConvertableViewModel<WithAllTaxsMeasure>
    {
        public WithAllTaxesMeasureVM(WithAllTaxsMeasure pModel, AReportWithMeasuresVM  pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Assigning here replaces any caption the base constructor set, because the base
            // constructor has already run.
            Caption = "Alle Steuersätze";
        }

        public WithAllTaxsMeasure Model { get; set; }

        public void SetValues(WithAllTaxsMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public WithAllTaxsMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
