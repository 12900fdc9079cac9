/*
 * Wraps a PositivePluMeasure, stores it as given and labels it "Positiver Plu-Umsatz";
 * ToDataTransferObject returns the stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public class PositivePluMeasureVM : ATurnoverMeasureVM, IConvertableViewModel<PositivePluMeasure>
    {
        #region Constructor

        public PositivePluMeasureVM(PositivePluMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Unlike the sibling turnover measures, which assign Caption directly, this label goes
            // through the inherited SetMeasureCaption, after ATurnoverMeasureVM has set its
            // default caption.
            SetMeasureCaption("Positiver Plu-Umsatz");
        }

        #endregion

        #region Properties

        public PositivePluMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(PositivePluMeasure pModel)
        {
            Model = pModel;
        }

        public PositivePluMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
