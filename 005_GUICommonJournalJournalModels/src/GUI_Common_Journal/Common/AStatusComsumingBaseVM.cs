/*
 * Base for view models that show progress from a status-reporting component or from a
 * BackgroundWorker, feeding both into one ProcessStatusVM. The constructor subscribes to the
 * component's StatusChanged event when a component is given. Subclasses attach
 * BackgroundWorkerStatusHandler to a worker's ProgressChanged themselves. StartLoading shows the
 * status and disables the view model, and LoadingComplete hides the status and its process info
 * and enables it again, so they are called in that order.
 */
using Common_Journal.General.StatusReporting;
using GUI_Common_Journal.Status;
using System.ComponentModel;

namespace GUI_Common_Journal.Common {
    public abstract class AStatusComsumingBaseVM : ABaseVM {
        private ProcessStatusVM mStatus = null;
        private bool DisableWhenBusy = true;
        /// <summary>
        /// Reading Status never yields null, because a missing instance, including one cleared
        /// through the setter, is recreated on access.
        /// </summary>
        public ProcessStatusVM Status {
            get {
                if (this.mStatus == null) {
                    this.mStatus = new ProcessStatusVM();
                }
                return this.mStatus;
            } set {
                this.mStatus = value;
                ThrowPropertyChangedEvent();
            }
        }

        protected AStatusComsumingBaseVM(AStatusReportingComponent pComponent) {
            SubscribeStatus(pComponent);
        }

        private void SubscribeStatus(AStatusReportingComponent pModel) {
            if (pModel == null) {
                return;
            }
            pModel.StatusChanged += StatusChangedHandler;
        }

        protected void BackgroundWorkerStatusHandler(object pSender, ProgressChangedEventArgs pE) {
            if (pE == null) {
                return;
            }
            // The percentage is passed on unchanged. UserState, when present, is shown through
            // ToString, and otherwise as an empty string.
            int progress = pE.ProgressPercentage;
            string itemAsText = "";
            if (pE.UserState != null) {
                itemAsText = pE.UserState.ToString();
            }
            if (Status == null) {
                Status = new ProcessStatusVM();
            }
            Status.SetStatus(progress, itemAsText);
        }

        private void StatusChangedHandler(object pSender, AStatusReportingComponent.StatusChangedEventArgs pArgs) {
            if (Status == null) {
                Status = new ProcessStatusVM();
            }
            if (pArgs != null) {
                Status.SetStatus(pArgs);
            } else {
                // A null argument ends the reporting: the view model is enabled again and the
                // status is hidden.
                IsEnabled = true;
                Status.SetInvisible();
            }
        }

        protected void LoadingComplete() {
            if (Status != null)
            {
                Status.SetInvisible();
                if (Status.ProcessInfo != null)
                {
                    Status.ProcessInfo.SetInvisible();
                }
            }
            IsEnabled = true;
        }

        protected void StartLoading() {
            if (Status != null)
            {
                Status.SetVisible();
            }
            IsEnabled = false;
        }
    } // End class
} // End namespace
