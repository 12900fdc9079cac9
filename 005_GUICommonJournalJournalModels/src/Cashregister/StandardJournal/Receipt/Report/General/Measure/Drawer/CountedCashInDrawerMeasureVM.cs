/*
 * Counted-cash correction measure whose constructor accepts any ADrawerStateMeasure and only
 * forwards it to the base classes. Its Model hides the base class's Model of the same name, so
 * each SetValues overload writes only its own property. This class's ToDataTransferObject returns
 * null until its own SetValues is called.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public class CountedCashInDrawerMeasureVM : ADrawerStateCorrectionMeasureVM, IConvertableViewModel<CountedCashInDrawerMeasure>
    {
        #region Constructors

        public CountedCashInDrawerMeasureVM(ADrawerStateMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {

        }

        #endregion

        #region Methods

        public CountedCashInDrawerMeasure Model { get; set; }

        public void SetValues(CountedCashInDrawerMeasure pModel)
        {
            Model = pModel;
        }

        public CountedCashInDrawerMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
