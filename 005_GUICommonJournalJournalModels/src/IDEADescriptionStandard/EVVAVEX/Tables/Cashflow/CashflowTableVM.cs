/*
 * Presents a cash-flow table to the GUI. On first read it builds a row list view model from the
 * model's rows and forwards row selection by ID to that list. ToDataTransferObject hands back the
 * stored model instance unchanged.
 */
using Common_Journal.JournalModels.Tables.Cashflow;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow.Rows;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow
{
	public class CashflowTableVM : AIDEADescriptionTableVM, IConvertableViewModel<CashFlowTable>
	{
		#region attributes

		private CashflowRowListVM mRows;

		#endregion
		#region constructors

		public CashflowTableVM(CashFlowTable pModel, AIDEADescriptionTableListVM pOwner)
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

		public CashflowRowListVM Rows
		{
			get
			{
				// The list is built lazily from Model.Rows, so Model must be set before the first
				// read; the constructor ensures this.
				if(this.mRows == null)
				{
					this.mRows = new CashflowRowListVM(Model.Rows, this);
				}

				return this.mRows;
			}
			set
			{
				// Assigning null makes the next read rebuild the list from Model.Rows.
				this.mRows = value;
				this.ThrowPropertyChangedEvent("Rows");
			}
		}

		#endregion
		#region IConvertable

		public CashFlowTable Model { get; set; }

		public void SetValues(CashFlowTable pModel)
		{
			this.Model = pModel;
		}

		public CashFlowTable ToDataTransferObject()
		{
			return this.Model;
		}

		#endregion
	}
}
