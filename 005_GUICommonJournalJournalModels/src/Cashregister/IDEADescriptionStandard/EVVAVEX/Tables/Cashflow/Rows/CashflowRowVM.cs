/*
 * Wraps a single cashflow row model for display. The same model object is given to the base row
 * view model and kept in Model, and ToDataTransferObject returns it unchanged.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow.Rows
{
    public class CashflowRowVM : AMDIDEATableRowVM, IConvertableViewModel<CashflowRow>
    {
        public CashflowRowVM(CashflowRow pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #region Model

        public CashflowRow Model { get; set; }

        public void SetValues(CashflowRow pModel)
        {
            Model = pModel;
        }

        public CashflowRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model
    }
}
