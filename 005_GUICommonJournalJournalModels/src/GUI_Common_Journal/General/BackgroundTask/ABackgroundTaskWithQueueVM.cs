/*
 * Adds no members to ABackgroundTaskVM; its constructor only passes the model to the base
 * constructor.
 */
using Common_Journal.General.BackgroundTask;
using Common_Journal.InputQueue;
using GUI_Common_Journal.InputQueue;

namespace GUI_Common_Journal.General.BackgroundTask
{
    public abstract class ABackgroundTaskWithQueueVM : ABackgroundTaskVM
    {
        protected ABackgroundTaskWithQueueVM(ABackgroundTask pModel) : base(pModel)
        {
        }
    }
}
