using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
    /// <summary>
    /// Wraps the open tables measure. After construction, this class keeps a non-null model.
    /// </summary>
    public class OpenTablesMeasureVM : ASalesNeutralMeasureVM,
                                       IConvertableViewModel<OpenTablesMeasure>
    {
        public OpenTablesMeasureVM(OpenTablesMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Runs after the base constructor has set "Umsatzneutral", so this is the last caption
            // step.
            SetMeasureCaption("Offene Tische");
        }

        public OpenTablesMeasure Model { get; set; }

        /// <summary>
        /// A null argument is replaced with an empty measure, so a view model never starts without
        /// data.
        /// </summary>
        public void SetValues(OpenTablesMeasure pModel)
        {
            if (pModel == null)
            {
                pModel = new OpenTablesMeasure();
            }

            Model = pModel;
        }

        /// <summary>
        /// Model has a public setter and may have been set to null since construction. An empty
        /// measure is created and kept, so callers never receive null.
        /// </summary>
        public OpenTablesMeasure ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new OpenTablesMeasure();
            }

            return Model;
        }
    }
}
