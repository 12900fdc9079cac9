/*
 * View model for a DSFinVK model that hides the interpreter at construction and maps data-origin
 * references to table row selections. SetValues and ToDataTransferObject both replace a null model
 * with a new empty DSFinVK, so callers always get a non-null Model from them. The view-model
 * overload of SelectDataByDataOrigin converts its argument to a DataOriginInfo and delegates to
 * the other overload. That overload selects the row in Tables.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Interpretation;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.DSFinVK
{
    public class DSFinVKVM : AIDEADescriptionModelVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK>
    {
        
        public DSFinVKVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK pModel) : base(pModel)
        {
            this.SetValues(pModel);
            // Interpreter comes from the base and is hidden only when the base created one, so a
            // missing interpreter is not an error here.
            if (Interpreter != null)
            {
                Interpreter.SetInvisible();
            }
        }


        public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
        {
            if (pArgs == null)
            {
                return;
            }
            SelectDataByDataOrigin(pArgs.ToDataTransferObject());
        }

        public override void SelectDataByDataOrigin(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo pDataOrigin)
        {
            // Tables is checked too, so a reference that arrives before the tables exist is
            // ignored instead of throwing.
            if (pDataOrigin == null || Tables == null || pDataOrigin.TableReference == null)
            {
                return;
            }
            Tables.SelectRowByReference(pDataOrigin.TableReference);
        }

        #region properties

        public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK();
            }
            this.Model = pModel;

        }

        public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK ToDataTransferObject()
        {
            // Recreates an empty model if Model was set to null after construction, so the
            // returned object is never null.
            if (Model == null)
            {
                Model = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK();
            }
            return Model;
        }
        #endregion


    }
}
