/*
 * Wraps a GenericDrawerStateMeasure and substitutes an empty model for null, so Model and
 * ToDataTransferObject are not null after construction or SetValues.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public class GenericDrawerStateMeasureVM : ADrawerStateMeasureVM, IConvertableViewModel<GenericDrawerStateMeasure>
    {
        #region Constructors

        public GenericDrawerStateMeasureVM(GenericDrawerStateMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            // For a null pModel the base constructor has already set the caption "unbekannte ZA",
            // and that caption stays even though Model is now an empty instance.
            SetValues(pModel);
        }

        #endregion

        #region Properties

        public GenericDrawerStateMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(GenericDrawerStateMeasure pModel)
        {
            if (pModel == null)
            {
                pModel = new GenericDrawerStateMeasure();
            }

            Model = pModel;
        }

        public GenericDrawerStateMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
