/*
 * Base for work run on a BackgroundWorker that reports progress. The worker is created on first
 * access to Thread, with progress reporting on and DoWork attached once. Subclasses implement
 * DoWork and call ReportProgress with a zero-based item index.
 */
using System.ComponentModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;

namespace Common_Journal.General.BackgroundTask
{
    public abstract class ABackgroundTask
    {
        private BackgroundWorker mThread;


        public BackgroundWorker Thread
        {
            get
            {
                if (mThread == null)
                {
                    mThread = new BackgroundWorker { WorkerReportsProgress = true };
                    mThread.DoWork += DoWork;
                }

                return mThread;
            }
        }


        protected abstract void DoWork(object pSender, DoWorkEventArgs pE);


        protected void ReportProgress(int pCurrent, int pTotal, string pMessage)
        {
            // Adds one to the zero-based index so the item being handled counts as done; index 0
            // of 4 is passed on as 1 of 4.
            Thread.ReportProgress(ConvertHelper.GetPercentage(pCurrent + 1, pTotal), pMessage);
        }

        protected void ReportProgress(int pCurrent, int pTotal)
        {
            Thread.ReportProgress(ConvertHelper.GetPercentage(pCurrent + 1, pTotal), null);
        }
    }
}
