/*
 * Wraps a background task model for the UI and relays its worker's progress into a status view
 * model. The constructor stores the model and subscribes to the task's Thread events. Progress
 * reports go to Status, and completion goes to the abstract handler that each subclass supplies.
 */
using System.ComponentModel;
using Common_Journal.General.BackgroundTask;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Status;

namespace GUI_Common_Journal.General.BackgroundTask
{
    public abstract class ABackgroundTaskVM : ABaseVM, IConvertableViewModel<ABackgroundTask>
    {
        private ProcessStatusVM mStatus;

        protected ABackgroundTaskVM(ABackgroundTask pModel)
        {
            // A null model leaves Model null and subscribes to nothing, so no progress or
            // completion reaches this view model.
            if (pModel == null) return;

            SetValues(pModel);
            pModel.Thread.RunWorkerCompleted += TaskCompletedHandler;
            pModel.Thread.ProgressChanged += TaskProgressChanged;
        }

        private void TaskProgressChanged(object pSender, ProgressChangedEventArgs pE)
        {
            // A progress report without user state gives an empty message rather than null.
            var userMessage = "";
            if (pE.UserState != null)
            {
                userMessage = pE.UserState.ToString();
            }

            Status.SetStatus(pE.ProgressPercentage, userMessage);
        }

        protected abstract void TaskCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE);

        public ProcessStatusVM Status
        {
            get
            {
                // Created on first read without raising PropertyChanged; only assigning Status
                // raises it.
                if (mStatus == null)
                {
                    mStatus = new ProcessStatusVM();
                }

                return mStatus;
            }
            set
            {
                mStatus = value;
                ThrowPropertyChangedEvent("Status");
            }
        }

        /// <summary>
        ///     Transfer object representation
        /// </summary>
        public ABackgroundTask Model { get; set; }


        /// <summary>
        ///     Sets the Dto
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(ABackgroundTask pModel)
        {
            Model = pModel;
        }

        /// <summary>
        ///     Pushes changed data from ViewModel to the Model.
        /// </summary>
        /// <returns>Model</returns>
        public ABackgroundTask ToDataTransferObject()
        {
            // Returns the held model as it is, because this class keeps no edited values to push
            // back.
            return this.Model;
        }
    }
}
