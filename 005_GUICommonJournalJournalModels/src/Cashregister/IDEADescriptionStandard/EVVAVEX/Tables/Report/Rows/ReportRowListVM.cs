/*
 * Paged list of ReportRowVM over a ReportRowList, where only the rows of the current page are
 * wrapped as view models. PagedListVM takes the total size from GetTotalItemCount and calls
 * InitViewModel with the index range of the page to show. SetValues stores the model and restarts
 * paging with pages of 100 rows.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Report.Rows
{
    public class ReportRowListVM : PagedListVM<ReportRowVM>, IConvertableViewModel<ReportRowList>
    {
        public ReportTableVM Owner
        {
            get;
            set;
        }

        #region [...ctor...]
        public ReportRowListVM(ReportRowList pModel, ReportTableVM pOwner)
        {
            Owner = pOwner;
            SetValues(pModel);
        }
        #endregion

        #region [...Methods...]
        protected override int GetTotalItemCount()
        {
            // A null model counts as an empty list with zero rows.
            if (Model != null)
            {
                return Model.Count;
            }
            return 0;
        }

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Clearing first means Items holds only the rows of the current page.
            Items.Clear();
            // Both bounds are inclusive, so a range from 0 to 99 wraps 100 rows.
            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                ReportRowVM l = new ReportRowVM(Model[i]);
                Add(l);
            }
        }
        #endregion

        #region IConvertableViewModel<ReportRowList> Members

        public ReportRowList Model
        {
            get;
            set;
        }

        public void SetValues(ReportRowList pModel)
        {
            Model = pModel;
            // Paging is set up again on each SetValues, with 100 rows per page.
            InitPaging(100);
        }

        public ReportRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion
        public void SelectRowByID(long pRowID)
        {
            // Turns a one-based row ID into a zero-based index: ID 5 selects index 4. The cast to
            // int happens before the subtraction.
            SelectItemByIndex((int)pRowID - 1);
        }
    }
}
