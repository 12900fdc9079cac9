/*
 * Wraps a TurnoverInclusiveTaxesMeasure and labels it "Brutto-Umsatz"; the model is stored without
 * null substitution, and ToDataTransferObject returns the stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public class TurnoverInclusiveTaxesMeasureVM : ATurnoverMeasureVM, IConvertableViewModel<TurnoverInclusiveTaxesMeasure>
    {
        #region Constructors

        public TurnoverInclusiveTaxesMeasureVM(TurnoverInclusiveTaxesMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the "allgemeiner Umsatz" default from ATurnoverMeasureVM; the text is
            // fixed, so a changed or null model leaves it the same.
            Caption = "Brutto-Umsatz";
        }

        #endregion

        #region Methods

        public TurnoverInclusiveTaxesMeasure Model { get; set; }

        public void SetValues(TurnoverInclusiveTaxesMeasure pModel)
        {
            Model = pModel;
        }

        public TurnoverInclusiveTaxesMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
