/*
 * Presents the rows of a cashflow table page by page, creating row view models only for the rows
 * of the current page. Paging asks this class for the total count and for the rows of an index
 * range, and both are read from Model. Selecting by ID first moves to the page that holds the row
 * and then marks the matching item selected.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow.Rows
{
    public class CashflowRowListVM : PagedListVM<CashflowRowVM>, IConvertableViewModel<CashflowRowList>
    {
        public CashflowRowListVM(CashflowRowList pModel, CashflowTableVM pOwner) : base()
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        public CashflowTableVM Owner { get; set; }

        protected override int GetTotalItemCount()
        {
            if (Model != null)
            {
                return Model.Count;
            }
            return 0;
        }

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Both bounds are inclusive, so a call with 0 and 499 clears the page and builds 500
            // row view models.
            Items.Clear();
            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                CashflowRowVM item =  new CashflowRowVM(Model[i]);
                Add(item);
            }
        }

        #region TransportObject

        public CashflowRowList Model { get; set; }

        public void SetValues(CashflowRowList pModel)
        {
            // A null list is replaced by an empty one, so after SetValues the count is 0 rather
            // than the model being null.
            if(pModel == null)
            {
                pModel = new CashflowRowList();
            }
            Model = pModel;
            InitPaging(500);
        }

        public CashflowRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion TransportObject

        public void SelectRowByID(long pRowID)
        {
            if (Model == null)
            {
                return;
            }
            CashflowRow row = Model.GetRowByID(pRowID);
            SetPageByIndex(Model.IndexOf(row));
            if (Items != null)
            {
                // The loop does not stop at the first match, so every item on the page with this
                // key is passed to SelectItem.
                foreach (CashflowRowVM item in Items)
                {
                    if (item != null && item.Model.PkID == pRowID)
                    {
                        SelectItem(item, false);
                    }
                }
            }
        }
    }
}
