/*
 * Exposes a metadata index file to the view and builds child view models for its table list and
 * data supplier lazily on first read. SetValues only stores the model. The getters dereference
 * Model.DataSet, plus Media for the tables, so these must be non-null when a child is first read.
 * ToDataTransferObject returns the held model unchanged. Supplier edits reach the supplier object
 * only when that child's own ToDataTransferObject is called.
 */
using GUI_Common_Journal.Common;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.DataSupplier;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata.Tables;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata
{
		public class EVVAVEXMetadataVM : ABaseVM, IConvertableViewModel<MetadataIndexFile>
		{
		/// <summary>
		/// Caches filled by the getters below. SetValues does not clear them, so after a second
		/// SetValues call they still hold children built from the earlier model.
		/// </summary>
		private DataSupplierVM mDataSupplier;
		private TableListVM mTableList;

		public EVVAVEXMetadataVM(MetadataIndexFile pModel)
		{
			SetValues(pModel);
		}

		public TableListVM TableList
		{
			get
			{
				if (this.mTableList == null)
				{
					this.mTableList = new TableListVM(this.Model.DataSet.Media.Tables);
				}

				return this.mTableList;
			}
			set
			{
				this.mTableList = value;
				ThrowPropertyChangedEvent(nameof(this.TableList));
			}
		}

		public DataSupplierVM DataSupplier
		{
			get
			{
				if (this.mDataSupplier == null)
				{
					this.mDataSupplier = new DataSupplierVM(this.Model.DataSet.DataSupplier);
				}

				return this.mDataSupplier;
			}
			set
			{
				this.mDataSupplier = value;
				ThrowPropertyChangedEvent(nameof(this.DataSupplier));
			}
		}


		#region IConvertableViewModel

		public MetadataIndexFile Model { get; set; }

		public void SetValues(MetadataIndexFile pModel)
		{
			this.Model = pModel;
		}

		public MetadataIndexFile ToDataTransferObject()
		{
			return Model;
		}

		#endregion
		
		#region DELEGATES
		#endregion	
	}
}
