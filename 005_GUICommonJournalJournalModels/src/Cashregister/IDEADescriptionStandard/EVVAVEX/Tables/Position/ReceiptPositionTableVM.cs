/*
 * Wraps a receipt position table for the view and exposes its position rows as a paged list that
 * is built lazily. Besides selecting a row by its own key, it can select positions by the receipt
 * they belong to. The receipt row list uses this when jumping from a receipt to its positions.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position.Rows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position
{
    public class ReceiptPositionTableVM : AIDEADescriptionTableVM, IConvertableViewModel<ReceiptPositionTable>
    {
        public ReceiptPositionTableVM(ReceiptPositionTable pModel, IDEADescriptionTableListVM pOwner) : base(pModel, pOwner)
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

        private PositionRowListVM mRows;

        public PositionRowListVM Rows
        {
            get
            {
                // The row list is built from Model.Rows on first read and cached until the setter
                // replaces it.
                if (mRows == null)
                {
                    mRows = new PositionRowListVM(Model.Rows, this);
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

        public ReceiptPositionTable Model { get; set; }

        public void SetValues(ReceiptPositionTable pModel)
        {
            Model = pModel;
        }

        public ReceiptPositionTable ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model

        /// <summary>
        /// Walks the positions in list order and passes each one whose FkReceiptID equals
        /// pReceiptID to SelectRowByID, which sets that row's page. For example, if positions with
        /// keys 4 and 5 both refer to receipt 2, they are handed over in that order, so the page of
        /// key 5 is the one set last.
        /// </summary>
        public void SelectRowByReceiptID(long pReceiptID)
        {
            if(Rows != null)
            {
                if(Rows.Model != null)
                {
                    foreach(PositionRow row in Rows.Model)
                    {
                        if(row != null)
                        {
                            if(row.FkReceiptID == pReceiptID)
                            {
                                Rows.SelectRowByID(row.PkID);
                            }
                        }
                    }
                }
            }
        }
    }
}
