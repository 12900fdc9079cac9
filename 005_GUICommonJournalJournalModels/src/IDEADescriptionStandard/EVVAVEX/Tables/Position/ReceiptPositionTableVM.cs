/*
 * Presents a receipt position table to the GUI through a lazily built PositionRowListVM that
 * forwards row selection by ID. SelectRowByReceiptID also lets a caller select the rows belonging
 * to one receipt by scanning the model rows for the receipt's foreign key.
 */
using Common_Journal.JournalModels.Tables.Position;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Position.Rows;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Position
{
	public class ReceiptPositionTableVM : AIDEADescriptionTableVM, IConvertableViewModel<ReceiptPositionTable>
	{
		#region attributes

		private PositionRowListVM mRows;

		#endregion
		#region constructors

        public ReceiptPositionTableVM(ReceiptPositionTable pModel, AIDEADescriptionTableListVM pOwner)
			: base(pModel, pOwner)
		{
			this.SetValues(pModel);
		}

		#endregion
		#region procedures

		public override void SelectRowByID(long pRowID)
		{
			if(this.Rows != null)
			{
				this.Rows.SelectRowByID(pRowID);
			}
		}

		public PositionRowListVM Rows
		{
			get
			{
				if(this.mRows == null)
				{
					// This is built on first read from Model.Rows, with this table as owner, so
					// Model has to be set beforehand.
					this.mRows = new PositionRowListVM(Model.Rows, this);
				}

				return this.mRows;
			}
			set
			{
				// Assigning null discards the list, and the next read rebuilds it from the model.
				this.mRows = value;
				this.ThrowPropertyChangedEvent("Rows");
			}
		}

		#endregion
		#region IConvertable

		public ReceiptPositionTable Model { get; set; }

        public void SetValues(ReceiptPositionTable pModel)
		{
			this.Model = pModel;
		}

        public ReceiptPositionTable ToDataTransferObject()
		{
			return this.Model;
		}

		#endregion

        #region procedures

        /// <summary>
        /// Every model row is checked, and SelectRowByID is called for each row whose FkReceiptID
        /// matches, so with several matches the last matching row gets the final call. Null rows
        /// are skipped, and when nothing matches, nothing is selected.
        /// </summary>
        public void SelectRowByReceiptID(long pReceiptID)
        {
            if (Rows != null && Rows.Model != null)
            {
                foreach (PositionRow row in Rows.Model)
                {
                    if (row == null) continue;

                    if (row.FkReceiptID == pReceiptID)
                    {
                        Rows.SelectRowByID(row.PkID);
                    }

                }
            }
        }

        #endregion
    }
}
