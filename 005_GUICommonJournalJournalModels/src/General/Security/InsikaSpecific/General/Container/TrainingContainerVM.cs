/*
 * Wraps a training container for the GUI. The constructor takes any INSIKA container and passes it
 * to the base constructor and then to the base-class SetValues. The typed Model property is set
 * through this class's SetValues, which stores the object as given.
 */
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.Training;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container
{
    public class TrainingContainerVM : AInsikaContainerVM,IConvertableViewModel<TrainingContainer>
    {
        public TrainingContainerVM(Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.AInsikaContainer pModel) : base(pModel)
        {
            // The base qualifier picks the base-class SetValues, since the overload below accepts
            // only a TrainingContainer.
            base.SetValues(pModel);
        }

        public TrainingContainer Model { get; set; }

        public void SetValues(TrainingContainer pModel)
        {
            Model = pModel;
        }

        public TrainingContainer ToDataTransferObject()
        {
            return Model;
        }
    }
}
