/*
 * View model for one report row holding a ReportRow. The base constructor stores the row as an
 * AMDIdeaBaseRow, then SetValues stores it again in this class's own Model. That property hides
 * the base Model, and both receive the same argument.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Report.Rows
{
    public class ReportRowVM : AMDIDEATableRowVM, IConvertableViewModel<ReportRow>
    {
        #region [...ctor...]
        public ReportRowVM(ReportRow pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region IConvertableViewModel<ReportRow> Members

        public ReportRow Model
        {
            get;
            set;
        }

        public void SetValues(ReportRow pModel)
        {
            Model = pModel;
        }

        public ReportRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
