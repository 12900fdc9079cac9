/*
 * Wraps an EVVAVEXDataModel for the GUI and turns a data-origin reference into a row selection in
 * the inherited Tables list. The view-model overload unwraps its DataOriginInfo and passes it to
 * the model overload, which hands the table reference to Tables.SelectRowByReference.
 * ToDataTransferObject returns the same model instance the constructor stored.
 */
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.Tables;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General.Table;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX
{
	public class EVVAVEXDataModelVM : AIDEADiscriptionModelVM, IConvertableViewModel<EVVAVEXDataModel>
	{
		#region constructors

		/// <summary>
		/// The base constructor receives the model first, then SetValues keeps the typed reference
		/// used by ToDataTransferObject.
		/// </summary>
		public EVVAVEXDataModelVM(EVVAVEXDataModel pModel)
			: base(pModel)
		{
			this.SetValues(pModel);
		}


		#endregion
		#region procedures

		public override void SelectDataByDataOrigin(DataOriginInfoVM pPargs)
		{
            // A null view model, a null inner model or a missing table reference ends the call
            // silently, because only a table reference can locate a row here.
            if (pPargs == null 
                || pPargs.Model == null
                || pPargs.Model.TableReference == null ) 
            {
                return;
            }

            this.SelectDataByDataOrigin(pPargs.Model);
		}

		public override void SelectDataByDataOrigin(Common_Journal.JournalModels.General.DataOriginInfo pPargs)
		{
            // The same silent return applies when this overload is called directly, without going
            // through the view-model overload.
            if (pPargs == null 
                || pPargs.TableReference == null )
            {
                return;
            }

			TableOriginInfo tableOriginInfo = pPargs.TableReference;
			this.Tables.SelectRowByReference(tableOriginInfo);
		}

		#endregion
		#region IConvertable

		public EVVAVEXDataModel Model { get; set; }

		public void SetValues(EVVAVEXDataModel pModel)
		{
			this.Model = pModel;
		}


		public EVVAVEXDataModel ToDataTransferObject()
		{
			return this.Model;
		}

		#endregion

	}
}
