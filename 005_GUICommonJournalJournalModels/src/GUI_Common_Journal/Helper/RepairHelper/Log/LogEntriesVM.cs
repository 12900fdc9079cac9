namespace GUI_Common_Journal.Helper.RepairHelper.Log
{
    using System.ComponentModel;

    using Common_Journal.Helper.TSERepair;
    using Common_Journal.Helper.TSERepair.Log;

    /// <summary>
    /// The log of a TSE repair run: every log entry the repair tool reports through its worker's
    /// progress is appended, in order.
    /// </summary>
    public class LogEntriesVM : ListVM<LogEntryVM>
    {
        public LogEntriesVM()
        {
        }

        public LogEntriesVM(RepairTool pTool) : this()
        {
            if (pTool != null)
            {
                pTool.Thread.ProgressChanged += this.RepairProgressChangedHandler;
            }
        }

        public void Add(LogEntry pEntry)
        {
            if (pEntry != null)
            {
                this.Add(new LogEntryVM(pEntry));
            }
        }

        /// <summary>
        /// Progress reports that carry something else than a log entry (the stage results) are
        /// not log lines.
        /// </summary>
        private void RepairProgressChangedHandler(object pSender, ProgressChangedEventArgs pE)
        {
            this.Add(pE?.UserState as LogEntry);
        }
    }
}
