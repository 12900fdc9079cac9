/*
 * Wraps an EVVAVEXDataModel as a view model and routes data-origin selections to its table list.
 * The constructor passes the model to the base, then stores it through SetValues. Both
 * SelectDataByDataOrigin overloads end in Tables.SelectRowByReference; the view-model overload
 * first unwraps its Model.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX
{
    public class AIDeaDescriptionMetadataVM : AIDEADescriptionModelVM, IConvertableViewModel<EVVAVEXDataModel>
    {
        #region [...Properties...]

        public EVVAVEXDataModel Model
        {
            get;
            set;
        }

        #endregion

        #region [...ctor...]

        public AIDeaDescriptionMetadataVM(EVVAVEXDataModel pModel) : base(pModel)
        {
            SetValues(pModel);
        }


        #endregion

        public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
        {
            // If the arguments, their model or the table reference is missing, the call returns
            // without selecting anything.
            if (pArgs == null || pArgs.Model == null || pArgs.Model.TableReference == null) return;

            SelectDataByDataOrigin(pArgs.Model);
        }

        public override void SelectDataByDataOrigin(DataOriginInfo pPargs)
        {
            if (pPargs == null || pPargs.TableReference == null) return;

            TableOriginInfo reference = pPargs.TableReference;

            // Tables is not declared here and comes from the base class; it picks the row that
            // matches the table reference.
            Tables.SelectRowByReference(reference);
        }

        #region [...methods...]

        public void SetValues(EVVAVEXDataModel pModel)
        {
            Model = pModel;
        }

        public EVVAVEXDataModel ToDataTransferObject()
        {
            // Returns the stored Model as it is, with no conversion step.
            return Model;
        }

        #endregion
    }
}
