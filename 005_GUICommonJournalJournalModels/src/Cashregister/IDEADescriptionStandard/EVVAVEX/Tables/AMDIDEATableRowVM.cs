/*
 * Abstract base for row view models of IDEA tables that holds an AMDIdeaBaseRow and returns it
 * unchanged from ToDataTransferObject. Derived rows call this constructor through base(...), so
 * this Model is set before their own constructor body runs.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables
{
    public abstract class AMDIDEATableRowVM : ABaseVM, IConvertableViewModel<AMDIdeaBaseRow>
    {
        #region [...ctor...]

        protected AMDIDEATableRowVM(AMDIdeaBaseRow pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region IConvertableViewModel<AMDIdeaBaseRow> Members

        public AMDIdeaBaseRow Model
        {
            get;
            set;
        }

        public void SetValues(AMDIdeaBaseRow pModel)
        {
            Model = pModel;
        }

        public AMDIdeaBaseRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
