using System.ComponentModel;
using Common_Journal.General.StatusReporting;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.Status
{
    /// <summary>
    /// Base of components that load data in the background (storages, the data loader): shows
    /// the progress in Status and passes the status of the model on through StatusChanged.
    /// </summary>
    public abstract class ALoadingStatusReportingGUIComponentVM : ABaseVM
    {
        private ProcessStatusVM mStatus;
        private bool mIsLoading;

        public ProcessStatusVM Status
        {
            get => mStatus ?? (mStatus = new ProcessStatusVM());
            set
            {
                mStatus = value;
                ThrowPropertyChangedEvent();
            }
        }

        public bool IsLoading
        {
            get => mIsLoading;
            set
            {
                mIsLoading = value;
                ThrowPropertyChangedEvent();
            }
        }

        public event AStatusReportingComponent.StatusChangedEvent StatusChanged;

        /// <summary>
        /// While loading the status is shown; afterwards it is hidden.
        /// </summary>
        protected void SetLoadingStatus(bool pIsLoading)
        {
            IsLoading = pIsLoading;
            if (pIsLoading)
            {
                Status.SetVisible();
            }
            else
            {
                Status.SetInvisible();
            }
        }

        /// <summary>
        /// For a BackgroundWorker's ProgressChanged event.
        /// </summary>
        protected void StatusChangedHandler(object pSender, ProgressChangedEventArgs pE)
        {
            if (pE != null)
            {
                Status.SetStatus(pE.ProgressPercentage, pE.UserState?.ToString() ?? "");
            }
        }

        /// <summary>
        /// Shows the model's status and raises it again with this view model as sender.
        /// </summary>
        protected void RethrowStatusChangedHandler(object pSender, AStatusReportingComponent.StatusChangedEventArgs pArgs)
        {
            Status.SetStatus(pArgs);
            StatusChanged?.Invoke(this, pArgs);
        }
    }
}
