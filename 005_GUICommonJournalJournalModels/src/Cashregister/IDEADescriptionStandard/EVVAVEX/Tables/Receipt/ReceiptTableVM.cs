/*
 * Wraps a receipt table for the view and exposes its receipts as a paged row list that is built on
 * the first read of Rows. SetValues and ToDataTransferObject both substitute an empty ReceiptTable
 * for a null model, so ToDataTransferObject never returns null. Selection by row number is passed
 * to the row list, which looks the row up by its primary key.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt.Rows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt
{
    public class ReceiptTableVM : AIDEADescriptionTableVM, IConvertableViewModel<ReceiptTable>
    {
        private ReceiptRowListVM mRows;

        public ReceiptTableVM(ReceiptTable pModel, IDEADescriptionTableListVM pAIDEADescriptionTableListVM) : base(pModel, pAIDEADescriptionTableListVM)
        {
            SetValues(pModel);
        }

        #region VM

        public ReceiptRowListVM Rows
        {
            get
            {
                // Rows remains null while Model is null. Once created, the same list is returned
                // until the setter replaces it and raises the change notification.
                if (mRows == null && Model != null)
                {
                    mRows = new ReceiptRowListVM(Model.Rows, this);
                }
                return mRows;
            }
            set
            {
                mRows = value;
                ThrowPropertyChangedEvent("Rows");
            }
        }

        public override void SelectRowByRowNumber(long pRowNumber)
        {
            if (Rows != null)
            {
                Rows.SelectRowByID(pRowNumber);
            }
        }

        #endregion VM

        #region Model

        public ReceiptTable Model
        {
            get; set;
        }

        public void SetValues(ReceiptTable pModel)
        {
            if (pModel == null)
            {
                pModel = new ReceiptTable(null);
            }
            Model = pModel;
        }

        public ReceiptTable ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ReceiptTable(null);
            }
            return Model;
        }

        #endregion Model
    }
}
