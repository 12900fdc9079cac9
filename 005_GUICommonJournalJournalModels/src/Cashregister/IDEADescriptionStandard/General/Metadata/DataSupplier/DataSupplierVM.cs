/*
 * Wraps a data supplier model for editing, copying its Name, Location and Comment into plain
 * properties when values are set and writing them back when ToDataTransferObject is called. A null
 * model is replaced by a fresh one, so Model is never null after construction.
 * ToDataTransferObject overwrites the fields of the model instance it holds and returns that same
 * instance.
 */
using GUI_Common_Journal.Common;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.DataSupplier
{
		public class DataSupplierVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier>
		{
		public DataSupplierVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier pModel)
		{
			SetValues(pModel);
		}

		/// <summary>
		/// These three are plain auto-properties, so setting them raises no property-changed event,
		/// unlike the properties of the other view models here.
		/// </summary>
		public string Name { get; set; }
		public string Location { get; set; }
		public string Comment { get; set; }

		#region IConvertableViewModel

		public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier Model { get; set; }

		public void SetValues(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier pModel)
		{
			if (pModel == null)
			{
				pModel = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier();
			}

			this.Model = pModel;
			this.Name = pModel.Name;
			this.Location = pModel.Location;
			this.Comment = pModel.Comment;
		}

		public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier ToDataTransferObject()
		{
			// Model is null here only if it was set to null through its public setter, because
			// SetValues never stores null.
			if (this.Model == null)
			{
				this.Model = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.DataSupplier();
			}

			this.Model.Name = this.Name;
			this.Model.Location = this.Location;
			this.Model.Comment = this.Comment;

			return this.Model;
		}

		#endregion
		
		#region DELEGATES
		#endregion	
	}
}
