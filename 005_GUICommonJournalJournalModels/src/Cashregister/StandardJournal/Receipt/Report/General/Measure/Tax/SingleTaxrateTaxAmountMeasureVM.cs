using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax
{
    /// <summary>
    /// Wraps a per-tax-rate tax amount measure for display and hands back the same data object when
    /// converted.
    /// </summary>
    public class SingleTaxrateTaxAmountMeasureVM : ASingleTaxrateMeasureVM,
                                                 IConvertableViewModel<SingleTaxrateTaxAmountMeasure>
    {
        /// <summary>
        /// The base constructor runs first and sets the caption that this one extends.
        /// </summary>
        public SingleTaxrateTaxAmountMeasureVM(SingleTaxrateTaxAmountMeasure pModel, AReportWithMeasuresVM  pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Appends rather than replaces, so the result is the base caption followed by "
            // Steuer".
            Caption += " Steuer";
        }

        public SingleTaxrateTaxAmountMeasure Model { get; set; }

        public void SetValues(SingleTaxrateTaxAmountMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public SingleTaxrateTaxAmountMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
