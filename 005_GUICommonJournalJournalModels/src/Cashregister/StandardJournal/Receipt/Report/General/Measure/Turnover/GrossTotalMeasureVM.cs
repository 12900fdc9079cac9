/*
 * Wraps a GrossTotalMeasure with no null substitute and labels it "Gross Total";
 * ToDataTransferObject returns the instance last stored by SetValues.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public class GrossTotalMeasureVM : ATurnoverMeasureVM, IConvertableViewModel<GrossTotalMeasure>
    {
        #region Constructors

        public GrossTotalMeasureVM(GrossTotalMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Overwrites the "allgemeiner Umsatz" default that ATurnoverMeasureVM set during base
            // construction; the label is fixed whatever the model contains.
            Caption = "Gross Total";
        }

        #endregion

        #region Methods

        public GrossTotalMeasure Model { get; set; }

        public void SetValues(GrossTotalMeasure pModel)
        {
            Model = pModel;
        }

        public GrossTotalMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
