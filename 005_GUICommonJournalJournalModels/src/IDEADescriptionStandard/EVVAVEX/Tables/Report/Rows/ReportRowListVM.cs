/*
 * Shows the rows of a report table 30 at a time by wrapping the report row list model in a paged
 * list view model. The constructor stores the owning table and the model, and only then sets the
 * current page, so any page loading that reaches InitViewModel can read rows from Model. Each
 * loaded row becomes a new ReportRowVM. ToDataTransferObject hands back the model instance it was
 * given.
 */
using System;
using System.Linq;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Report.Rows
{
    public class ReportRowListVM : PagedListVM<ReportRowVM>, IConvertableViewModel<Common_Journal.JournalModels.Tables.Report.ReportRowList>
    {
        #region "Properties"

        public ReportTableVM Owner { get; set; }

        #endregion

        public ReportRowListVM(Common_Journal.JournalModels.Tables.Report.ReportRowList pModel, ReportTableVM pOwner)
            : base(30, pModel.Count)
        {
            Owner = pOwner;
            SetValues(pModel);

            CurrentPage = 1;
        }

        /// <summary>
        /// Rebuilds the visible page: it clears Items and wraps each model row from pStartIndex to
        /// pEndIndex, both ends included, so 0 and 29 give 30 rows.
        /// </summary>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            Items.Clear();
            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                Common_Journal.JournalModels.Tables.Report.ReportRow row = Model[i];

                ReportRowVM rowVM = new ReportRowVM(row);

                Add(rowVM);
            }
        }

        #region Implementation of IConvertableViewModel<ReportRowList>

        public Common_Journal.JournalModels.Tables.Report.ReportRowList Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Tables.Report.ReportRowList pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Tables.Report.ReportRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        public void SelectRowByID(long pRowID)
        {
            // Treats a row ID as a 1-based position in the list, so ID 1 selects index 0 and ID 31
            // selects index 30.
            SelectItemByIndex((int)(pRowID -1));
        }
    }
}
