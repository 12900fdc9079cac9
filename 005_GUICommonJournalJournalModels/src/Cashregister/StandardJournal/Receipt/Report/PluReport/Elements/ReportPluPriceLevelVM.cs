/*
 * Wraps a single price level of an article report, never letting the model be null: a null input
 * or a null Model is replaced with a new empty price level.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport.Elements
{
    public class ReportPluPriceLevelVM : AConvertableViewModel<PluReportPriceLevel>
    {
        public ReportPluPriceLevelVM(PluReportPriceLevel pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Sealed so the call from the constructor always runs this version.
        /// </summary>
        public sealed override void SetValues(PluReportPriceLevel pModel)
        {
            if (pModel == null)
                pModel = new PluReportPriceLevel();

            Model = pModel;
        }

        public override PluReportPriceLevel ToDataTransferObject()
        {
            // Guards against Model being cleared after construction.
            if (Model == null)
                Model = new PluReportPriceLevel();

            return Model;
        }
    }
}
