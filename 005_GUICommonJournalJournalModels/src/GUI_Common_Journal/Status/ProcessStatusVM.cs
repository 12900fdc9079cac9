using Common_Journal.General.StatusReporting;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.Status
{
    /// <summary>
    /// Progress of a running process: percent and text. Setting a status shows it.
    /// </summary>
    public class ProcessStatusVM : ABaseVM
    {
        private decimal mPercent;
        private string mMessage;

        public ProcessStatusVM()
        {
            ProcessInfo = new ProcessInfoVM();
            SetInvisible();
        }

        /// <summary>
        /// The text line under the progress bar.
        /// </summary>
        public ProcessInfoVM ProcessInfo { get; }

        public decimal Percent
        {
            get => mPercent;
            set
            {
                mPercent = value;
                ThrowPropertyChangedEvent();
            }
        }

        public string Message
        {
            get => mMessage;
            set
            {
                mMessage = value;
                ProcessInfo.Caption = value;
                ThrowPropertyChangedEvent();
            }
        }

        public void SetStatus(decimal pPercent, string pMessage)
        {
            Percent = pPercent;
            Message = pMessage;
            SetVisible();
            ProcessInfo.SetVisible(!string.IsNullOrEmpty(pMessage));
        }

        /// <summary>
        /// Takes percent and message of the main process; arguments without one change nothing.
        /// </summary>
        public void SetStatus(AStatusReportingComponent.StatusChangedEventArgs pArgs)
        {
            ProcessInformation process = pArgs?.MainProcess;
            if (process != null)
            {
                SetStatus(process.InPercent, process.Message);
            }
        }

        /// <summary>
        /// A line of text that can be shown or hidden.
        /// </summary>
        public class ProcessInfoVM : ABaseVM
        {
        }
    }
}
