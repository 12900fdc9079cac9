/*
 * Wraps one Table and exposes its variable-length columns as a TableColumnListVM that is built on
 * first read. SetValues makes sure VariableLength is non-null by attaching a new instance to the
 * model itself, so the getter can dereference it safely. VariableColumn may still be null there.
 * In that case TableColumnListVM substitutes an empty list that is not stored back into the model.
 */
using GUI_Common_Journal.Common;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.Tables
{
		public class TableVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table>
		{
		private TableColumnListVM mTableColumnList;

		public TableVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table pModel)
		{
			SetValues(pModel);
		}

		public TableColumnListVM TableColumnList
		{
			get
			{
				if (this.mTableColumnList == null)
				{
					// The column list is cached once built. A later SetValues with another table
					// does not reset it, so this would keep showing the old table's columns.
					this.mTableColumnList = new TableColumnListVM(this.Model.VariableLength.VariableColumn);
				}

				return this.mTableColumnList;
			}
			set
			{
				this.mTableColumnList = value;
				ThrowPropertyChangedEvent(nameof(this.TableColumnList));
			}
		}

		#region IConvertableViewModel

		public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table Model { get; set; }

		public void SetValues(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table pModel)
		{
			if (pModel == null)
			{
				pModel = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table("", "", "");
			}

			this.Model = pModel;
			// This changes the passed-in table in place and does not touch a copy, so the caller's
			// model gains a VariableLength too.
			if (this.Model.VariableLength == null)
			{
				this.Model.VariableLength = new VariableLength();
			}
		}

		public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table ToDataTransferObject()
		{
			return Model;
		}

		#endregion
		
		#region DELEGATES
		#endregion	
	}
}
