/*
 * Wraps one VariableColumn and derives a readable type label for it. A null column is replaced by
 * a new one, and the model is returned unchanged.
 */
using GUI_Common_Journal.Common;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.Tables
{
		public class TableColumnVM : ABaseVM, IConvertableViewModel<VariableColumn>
		{
		private string mTypeAsString;

		public TableColumnVM(VariableColumn pModel)
		{
			SetValues( pModel);
		}

		public string TypeAsString
		{
			get
			{
				return this.mTypeAsString;
			}
			set
			{
				this.mTypeAsString = value;
				ThrowPropertyChangedEvent(nameof(this.TypeAsString));
			}
		}

		#region IConvertableViewModel

		public VariableColumn Model { get; set; }

		public void SetValues(VariableColumn pModel)
		{
			if (pModel == null)
			{
				pModel = new VariableColumn();
			}

			this.Model = pModel;
			// The label depends on which type parts are set. With AlphaNumeric set it is
			// "Alphanumeric". With only Numeric set and an Accuracy of 2 it is "Numeric(2)". With
			// neither set it is "Numeric". With both set it is "Alphanumeric(2)".
			this.TypeAsString = this.Model.AlphaNumeric != null ? "Alphanumeric" : "Numeric";
			if (this.Model.Numeric != null)
			{
				this.TypeAsString = this.TypeAsString + "(" + this.Model.Numeric.Accuracy.ToString() + ")";
			}
		}

		public VariableColumn ToDataTransferObject()
		{
			return Model;
		}

		#endregion
		
		#region DELEGATES
		#endregion	
	}
}
