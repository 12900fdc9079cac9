/*
 * Builds one TableVM for each Table in the given list, in list order, and keeps the list as Model.
 * Each TableVM builds its own column list only when it is first read. A null list becomes a new
 * empty list. ToDataTransferObject returns that same list instance.
 */
using System.Collections.Generic;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.Tables
{
		public class TableListVM : ListVM<TableVM>, IConvertableViewModel<List<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table>>
		{

		public TableListVM(List<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table> pModel)
		{
			SetValues(pModel);
		}

		#region IConvertableViewModel

		public List<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table> Model { get; set; }

		/// <summary>
		/// Items are added without clearing earlier ones, so a repeated call adds a duplicate set
		/// of table view models.
		/// </summary>
		public void SetValues(List<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table> pModel)
		{
			if (pModel == null)
			{
				pModel = new List<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table>();
			}

			this.Model = pModel;
			foreach (Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table table in this.Model)
			{
				// Creating the TableVM can change the model table itself, because it attaches a
				// new VariableLength to any table that lacks one.
				TableVM tableVM = new TableVM(table);
				Add(tableVM);
			}
		}

		public List<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table> ToDataTransferObject()
		{
			return Model;
		}

		#endregion

		#region DELEGATES
		#endregion	
	}
}
