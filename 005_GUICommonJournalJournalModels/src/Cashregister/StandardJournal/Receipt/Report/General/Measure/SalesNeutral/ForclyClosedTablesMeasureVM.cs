using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
    /// <summary>
    /// Wraps the force-closed tables measure. After construction, this class keeps a non-null
    /// model.
    /// </summary>
    public class ForclyClosedTablesMeasureVM : ASalesNeutralMeasureVM,
                                               IConvertableViewModel<ForclyClosedTablesMeasure>
    {
        public ForclyClosedTablesMeasureVM(ForclyClosedTablesMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Runs after the base constructor has set "Umsatzneutral", so this is the last caption
            // step.
            SetMeasureCaption("Erzwungen geschlossene Tische");
        }

        public ForclyClosedTablesMeasure Model { get; set; }

        /// <summary>
        /// A null argument is replaced with an empty measure, so a view model never starts without
        /// data.
        /// </summary>
        public void SetValues(ForclyClosedTablesMeasure pModel)
        {
            if (pModel == null)
            {
                pModel = new ForclyClosedTablesMeasure();
            }

            Model = pModel;
        }

        /// <summary>
        /// Model has a public setter and may have been set to null since construction. An empty
        /// measure is created and kept, so callers never receive null.
        /// </summary>
        public ForclyClosedTablesMeasure ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ForclyClosedTablesMeasure();
            }

            return Model;
        }
    }
}
