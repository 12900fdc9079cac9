using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Promo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
    /// <summary>
    /// Wraps the promotion measure and shows it as a sales-neutral figure.
    /// </summary>
    public class PromoMeasureVM : ASalesNeutralMeasureVM,
                                            IConvertableViewModel<PromoMeasure>
    {
        public PromoMeasureVM(PromoMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Runs after the base constructor has set "Umsatzneutral", so this is the last caption
            // step.
            SetMeasureCaption("Promo");
        }

        public PromoMeasure Model { get; set; }

        public void SetValues(PromoMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public PromoMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
