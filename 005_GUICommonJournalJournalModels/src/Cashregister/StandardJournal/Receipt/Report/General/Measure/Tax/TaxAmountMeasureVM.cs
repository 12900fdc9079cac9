using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax
{
    /// <summary>
    /// Wraps the total tax amount measure and shows it under the caption "Steuer".
    /// </summary>
    public class TaxAmountMeasureVM : ATaxMeasureVM,
                                      IConvertableViewModel<TaxAmountMeasure>
    {
        public TaxAmountMeasureVM(TaxAmountMeasure pModel, AReportWithMeasuresVM  pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Assigning here replaces any caption the base constructor set, because the base
            // constructor has already run.
            Caption = "Steuer";
        }

        public TaxAmountMeasure Model { get; set; }

        public void SetValues(TaxAmountMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public TaxAmountMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
