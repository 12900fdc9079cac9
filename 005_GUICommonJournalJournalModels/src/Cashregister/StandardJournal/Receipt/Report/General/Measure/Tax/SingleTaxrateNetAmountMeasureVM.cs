using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax
{
    /// <summary>
    /// Wraps a per-tax-rate net amount measure for display and hands back the same data object when
    /// converted.
    /// </summary>
    public class SingleTaxrateNetAmountMeasureVM : ASingleTaxrateMeasureVM,
                                                   IConvertableViewModel<SingleTaxrateNetAmountMeasure>
    {
        /// <summary>
        /// The base constructor runs first and sets the caption that this one extends.
        /// </summary>
        public SingleTaxrateNetAmountMeasureVM(SingleTaxrateNetAmountMeasure pModel, AReportWithMeasuresVM  pOwner) : base(pModel, pOwner)
        {
            // Stores the model before the caption is changed; the caption step does not read the
            // model.
            SetValues(pModel);
            // Appends rather than replaces, so the result is the base caption followed by "
            // Netto".
            Caption += " Netto";
        }

        public SingleTaxrateNetAmountMeasure Model { get; set; }

        public void SetValues(SingleTaxrateNetAmountMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, so changes made through the view model reach the
        /// caller's object.
        /// </summary>
        public SingleTaxrateNetAmountMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
