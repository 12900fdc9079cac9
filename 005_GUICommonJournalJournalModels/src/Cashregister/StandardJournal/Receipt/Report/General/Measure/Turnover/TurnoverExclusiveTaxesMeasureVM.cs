using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    /// <summary>
    /// Wraps net turnover. The constructor accepts any counter measure.
    /// </summary>
    public class TurnoverExclusiveTaxesMeasureVM : ATurnoverMeasureVM,
                                                   IConvertableViewModel<TurnoverExclusiveTaxesMeasure>
    {
        public TurnoverExclusiveTaxesMeasureVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            // The explicit base call selects the base overload that takes the general counter
            // measure, not the typed SetValues below.
            base.SetValues(pModel);
            Model = pModel as TurnoverExclusiveTaxesMeasure;
            Caption = "Netto-Umsatz";
        }

        public TurnoverExclusiveTaxesMeasure Model { get; set; }

        public void SetValues(TurnoverExclusiveTaxesMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns whatever Model currently holds, not a copy.
        /// </summary>
        public TurnoverExclusiveTaxesMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
