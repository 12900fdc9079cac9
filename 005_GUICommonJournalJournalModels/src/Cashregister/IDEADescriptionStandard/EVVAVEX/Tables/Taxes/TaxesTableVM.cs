/*
 * Represents the taxes table inside the table list and exposes its rows as a TaxRowListVM. The
 * rows view model is built lazily from Model.Rows with this table as owner, which lets the rows
 * reach the table list for receipt navigation. Selecting by row number is forwarded to the rows,
 * which look the number up as a primary key.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes
{
    public class TaxesTableVM : AIDEADescriptionTableVM, IConvertableViewModel<TaxesTable>
    {
        #region Constructor

        public TaxesTableVM(TaxesTable pModel, IDEADescriptionTableListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #endregion

        #region AIDEADescriptionTableVM

        /// <summary>
        /// The row number is used as the PkID in SelectRowByID; nothing happens when Rows is null.
        /// </summary>
        public override void SelectRowByRowNumber(long pRowNumber)
        {
            if (Rows != null)
            {
                Rows.SelectRowByID(pRowNumber);
            }
        }
        #endregion

        #region Rows

        private TaxRowListVM mRows;
        public TaxRowListVM Rows
        {
            get
            {
                // Built on first read only, from the Model set in the constructor; the getter
                // raises no change notification, only the setter does.
                if (mRows == null)
                {
                    mRows = new TaxRowListVM(Model.Rows, this);
                }
                return mRows;
            }
            set
            {
                mRows = value;
                ThrowPropertyChangedEvent(nameof(Rows));
            }
        }

        #endregion

        #region IConvertableViewModel

        public TaxesTable Model { get; set; }

        public void SetValues(TaxesTable pModel)
        {
            Model = pModel;
        }

        public TaxesTable ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
