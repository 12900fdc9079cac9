/*
 * Wraps a TotalDrawerValueMeasure under the fixed caption "Lade-Wert", which overrides the caption
 * that ADrawerStateMeasureVM derived from the model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public class TotalDrawerValueMeasureVM : ADrawerStateMeasureVM, IConvertableViewModel<TotalDrawerValueMeasure>
    {
        #region Constructors

        public TotalDrawerValueMeasureVM(TotalDrawerValueMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetCaption("Lade-Wert");
        }

        #endregion

        #region Methods

        public TotalDrawerValueMeasure Model { get; set; }

        public void SetValues(TotalDrawerValueMeasure pModel)
        {
            // Stored as given, with no null substitute; the caption does not depend on the model,
            // so a null model still shows "Lade-Wert".
            Model = pModel;
        }

        public TotalDrawerValueMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
