/*
 * Wraps an AudiconAKODK model in a description view model and turns a data-origin reference into a
 * table row selection. The constructor passes the model to the base and then stores it through
 * SetValues. ToDataTransferObject hands back that same reference. Both SelectDataByDataOrigin
 * overloads end in Tables.SelectRowByReference; the view-model overload unwraps its Model first.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table.TableClass;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.Audicon

{
    public class AudiconVM : AIDEADescriptionModelVM, IConvertableViewModel<AudiconAKODK>
    {
        #region Constructors
        public AudiconVM(AudiconAKODK pModel) : base(pModel)
        {
            this.SetValues(pModel);
        }
        #endregion 
        #region properties
        public AudiconAKODK Model { get; set; }
        #endregion
        #region public methods
        /// <summary>
        /// Stores the reference as given, so a null model is kept as null.
        /// </summary>
        public void SetValues(AudiconAKODK pModel)
        {
            this.Model = pModel;
        }

        public AudiconAKODK ToDataTransferObject()
        {
            return this.Model;
        }

        public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
        {
            // Checks every link down to TableReference, so an incomplete origin returns quietly
            // and leaves the current selection as it is.
            if (pArgs == null || pArgs.Model == null || pArgs.Model.TableReference == null)
            {
                return;
            }
            SelectDataByDataOrigin(pArgs.Model);
        }

        public override void SelectDataByDataOrigin(DataOriginInfo pPargs)
        {
            if (pPargs == null ||  pPargs.TableReference == null)
            {
                return;
            }
            TableOriginInfo tableReference = pPargs.TableReference;
            Tables.SelectRowByReference(tableReference);
        }

        #endregion
    }
}
