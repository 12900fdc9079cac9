/*
 * Declares a training container that inherits everything from AInsikaContainer and adds no
 * members.
 */
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.Training
{
    public class TrainingContainer : AInsikaContainer
    {
        public TrainingContainer()
        {}
    }
}
