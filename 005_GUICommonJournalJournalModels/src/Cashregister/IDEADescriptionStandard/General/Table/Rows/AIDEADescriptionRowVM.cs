/*
 * Abstract base for row view models that holds one AIDEADescriptionRow reference. The constructor
 * stores it through SetValues, so Model is set before a subclass constructor body runs, and
 * ToDataTransferObject returns that same reference.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table.Rows
{
    public abstract class AIDEADescriptionRowVM : ABaseVM, IConvertableViewModel<AIDEADescriptionRow>
    {
        protected AIDEADescriptionRowVM(AIDEADescriptionRow pModel)
        {
            this.SetValues(pModel);
        }

        public AIDEADescriptionRow Model { get; set; }

        public void SetValues(AIDEADescriptionRow pModel)
        {
            this.Model = pModel;
        }

        public AIDEADescriptionRow ToDataTransferObject()
        {
            return Model;
        }
    }
}
