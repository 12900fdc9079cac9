/*
 * Builds one TableColumnVM for each VariableColumn in the given list, in list order, and keeps the
 * list itself as Model. A null list is replaced by a new empty list that is stored only in this
 * object.
 */
using System.Collections.Generic;

using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.Tables
{
		public class TableColumnListVM : ListVM<TableColumnVM>, IConvertableViewModel<List<VariableColumn>>
		{

		public TableColumnListVM(List<VariableColumn> pModel)
		{
			SetValues(pModel);
		}

		#region IConvertableViewModel

		public List<VariableColumn> Model { get; set; }

		/// <summary>
		/// Nothing here clears items added by an earlier call, so calling this again adds a second
		/// set of column view models.
		/// </summary>
		public void SetValues(List<VariableColumn> pModel)
		{
			if (pModel == null)
			{
				pModel = new List<VariableColumn>();
			}

			this.Model = pModel;
			foreach (VariableColumn variableColumn in this.Model)
			{
				TableColumnVM tableColumnVM = new TableColumnVM(variableColumn);
				this.Add(tableColumnVM);
			}
		}

		public List<VariableColumn> ToDataTransferObject()
		{
			return Model;
		}

		#endregion

		#region DELEGATES
		#endregion	
	}
}
