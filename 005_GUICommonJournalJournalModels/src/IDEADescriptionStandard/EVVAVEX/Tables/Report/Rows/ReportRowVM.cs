/*
 * Wraps a single report row for display in the report row list. The constructor passes the model
 * to the base row view model first, and then SetValues stores the same instance in Model.
 * ToDataTransferObject returns that instance unchanged, so the view model and its caller share one
 * row object rather than copies.
 */
using GUI_Common_Journal.Common;
using System.Windows;
using GUI_Common_Journal.Common.ListViewModel;
using System.Windows.Controls;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Report.Rows
{
    public class ReportRowVM : AMDIDEATableRowVM, IConvertableViewModel<Common_Journal.JournalModels.Tables.Report.ReportRow>
    {
        #region Constructor

        public ReportRowVM(Common_Journal.JournalModels.Tables.Report.ReportRow pModel)
            : base(pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region Implementation of IConvertableViewModel<ReportRow>

        public Common_Journal.JournalModels.Tables.Report.ReportRow Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Tables.Report.ReportRow pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Tables.Report.ReportRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
