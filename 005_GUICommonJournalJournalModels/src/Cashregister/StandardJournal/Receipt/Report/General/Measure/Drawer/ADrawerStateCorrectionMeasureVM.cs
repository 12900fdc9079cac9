/*
 * Abstract base for drawer-state correction measures that adds a Model typed as
 * ADrawerStateCorrectionMeasure on top of ADrawerStateMeasureVM. The constructor only forwards to
 * the base, which sets the caption. Model stays null until SetValues is called, and
 * ToDataTransferObject returns whatever was last stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public abstract class ADrawerStateCorrectionMeasureVM : ADrawerStateMeasureVM, IConvertableViewModel<ADrawerStateCorrectionMeasure>
    {
        #region Constructors

        protected ADrawerStateCorrectionMeasureVM(ADrawerStateMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            
        }

        #endregion

        #region Methods

        public ADrawerStateCorrectionMeasure Model { get; set; }

        public void SetValues(ADrawerStateCorrectionMeasure pModel)
        {
            Model = pModel;
        }

        public ADrawerStateCorrectionMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
