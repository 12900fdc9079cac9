/*
 * Wraps an AJournalAnalyzer model for the UI. AnalyzeCommand starts the model's asynchronous
 * analysis with the transfer object built from Parameter. When the background worker completes,
 * TaskCompletedHandler turns its result into an AnalysisResultVM in Results.
 */
using System.ComponentModel;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.General.BackgroundTask;
using GUI_Common_Journal.JournalModels.General.Analysis.Parameter;
using GUI_Common_Journal.JournalModels.General.Analysis.Result;
using GUI_Common_Journal.JournalModels.General.Analysis.Result.List;

namespace GUI_Common_Journal.JournalModels.General.Analysis
{
    /// <summary>
    /// Runs a journal's analyzer in the background with the chosen parameter; each finished
    /// analysis is added to Results.
    /// </summary>
    public class AJournalAnalyzerVM : ABackgroundTaskWithQueueVM
    {
        private AnalyzeParameterVM mParameter;
        private AnalysisResultListVM mResults;
        private RelayCommand mAnalyzeCommand;

        public AJournalAnalyzerVM(AJournalAnalyzer pModel) : base(pModel)
        {
        }

        public AJournalAnalyzer Analyzer => Model as AJournalAnalyzer;

        /// <summary>
        /// Created once, on first read, with this view model passed in.
        /// </summary>
        public AnalyzeParameterVM Parameter => mParameter ?? (mParameter = new AnalyzeParameterVM(this));

        /// <summary>
        /// Results are not cleared in this class, so every successful run adds one more entry.
        /// </summary>
        public AnalysisResultListVM Results => mResults ?? (mResults = new AnalysisResultListVM());

        /// <summary>
        /// CanExecute is false while the worker is missing or busy, so a second analysis cannot
        /// start over a running one.
        /// </summary>
        public RelayCommand AnalyzeCommand =>
            mAnalyzeCommand ?? (mAnalyzeCommand = new RelayCommand(
                pObj => Analyzer.StartAnalyze_Async(Parameter.ToDataTransferObject()),
                pObj => Analyzer?.Thread != null && !Analyzer.Thread.IsBusy));

        protected override void TaskCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE)
        {
            // The status is hidden on every completion, including runs that ended with an error.
            Status.SetInvisible();
            // A run with an error, or whose result is not an AnalyzeResult, adds nothing. The new
            // entry is selected so that it shows at once.
            if (pE?.Error == null && pE?.Result is AnalyzeResult result)
            {
                var vm = new AnalysisResultVM(result);
                Results.Add(vm);
                Results.SelectItem(vm);
            }
        }
    }
}
