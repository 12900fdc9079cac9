/*
 * Wraps a cashflow table model for the view and exposes its rows as a paged list view model. The
 * list is built the first time Rows is read and is then cached. Row selection requests from the
 * table list are passed to that row list, which finds the row by its primary key and moves to the
 * page that holds it.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow.Rows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow
{
    public class CashflowTableVM : AIDEADescriptionTableVM, IConvertableViewModel<CashFlowTable>
    {
        public CashflowTableVM(CashFlowTable pModel, IDEADescriptionTableListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public override void SelectRowByRowNumber(long pRowNumber)
        {
            if (Rows != null)
            {
                Rows.SelectRowByID(pRowNumber);
            }
        }

        #region VM

        private CashflowRowListVM mRows;

        public CashflowRowListVM Rows
        {
            get
            {
                // Rows stays null while Model is null, which is why SelectRowByRowNumber checks
                // it. Once built, the same list is returned until the setter replaces it.
                if (mRows == null && Model != null)
                {
                    mRows = new CashflowRowListVM(Model.Rows, this);
                }
                return mRows;
            }
            set
            {
                mRows = value;
                ThrowPropertyChangedEvent("Rows");
            }
        }

        #endregion VM

        #region Model

        public CashFlowTable Model
        {
            get; set;
        }

        public void SetValues(CashFlowTable pModel)
        {
            Model = pModel;
        }

        public CashFlowTable ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model
    }
}
