/*
 * Wraps a TrainingTurnoverMeasure and labels it "Brutto Trainingsumsatz"; the model is kept
 * exactly as passed and is returned by ToDataTransferObject.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public class TrainingTurnoverMeasureVM : ATurnoverMeasureVM, IConvertableViewModel<TrainingTurnoverMeasure>
    {
        #region Constructors

        public TrainingTurnoverMeasureVM(TrainingTurnoverMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Set after base construction, so it replaces "allgemeiner Umsatz"; a later call to
            // SetValues does not touch the caption.
            Caption = "Brutto Trainingsumsatz";
        }

        #endregion

        #region Methods

        public TrainingTurnoverMeasure Model { get; set; }

        public void SetValues(TrainingTurnoverMeasure pModel)
        {
            // No empty substitute is created, so a null model stays null.
            Model = pModel;
        }

        public TrainingTurnoverMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
