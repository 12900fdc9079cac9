/*
 * Runs a search over a journal data model, either directly or on the Thread worker inherited from
 * ABackgroundTask, and collects hits together with their origin. StartSearch_Async hands the
 * parameter to the worker, DoWork passes it to StartSearch_Sync, and the returned list becomes the
 * worker result. Subclasses override StartSearch_Sync and call ReportProgress while they scan.
 * SetModel stores the model that subclasses read through Model.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Common_Journal.General.BackgroundTask;
using Common_Journal.JournalModels.CashregisterJournal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalObjects;
using Common_Journal.JournalModels.General.Interpreter.JournalObjects.ReceiptJournalObjects;
using Common_Journal.JournalModels.General.Interpreter.JournalObjects.ReceiptJournalObjects.Normal.Receipt;
using Common_Journal.JournalModels.General.Searcher.Para;

namespace Common_Journal.JournalModels.General.Searcher
{
    public abstract class AJournalModelSearcher : ABackgroundTask
    {
        protected AJournalDataModel Model { get; set; }
        /// <summary>
        /// A searcher that knows no search criteria finds nothing.
        /// </summary>
        public virtual SearchResultList StartSearch_Sync(AJournalModelSearchParameter pPara)
        {
            return new SearchResultList();
        }

        public void StartSearch_Async(AJournalModelSearchParameter pPara)
        {
            // Does nothing if no worker exists or a search is still running, so a second call
            // during a search is dropped without notice.
            if (Thread != null)
                if (Thread.IsBusy == false)
                    Thread.RunWorkerAsync(pPara);
        }

        protected override void DoWork(object pSender, DoWorkEventArgs pE)
        {
            // The as cast yields null when the argument is not a search parameter, and
            // StartSearch_Sync then receives null.
            AJournalModelSearchParameter para = pE.Argument as AJournalModelSearchParameter;
            pE.Result = StartSearch_Sync(para);
        }

        public void SetModel(AJournalDataModel pAJournalDataModel)
        {
            Model = pAJournalDataModel;
        }

        protected void ReportProgress(int pCurrent, int pTotal, SearchResultList pSearchResult)
        {
            // Records pCurrent as the count of searched elements. Passing pCurrent + 1 treats
            // pCurrent as zero-based, so element 9 of 10 reports 10 of 10.
            pSearchResult.SearchedElements = pCurrent;
            Thread.ReportProgress(ConvertHelper.GetPercentage(pCurrent + 1, pTotal),
                "Searching... " + pSearchResult.Hits + " Treffer in " + pSearchResult.SearchedElements + " Elementen");
        }
    }

    public class SearchResult
    {
        public SearchResult(DataOriginInfo pOrigin,string pDescription)
        {
            DataOriginInfo = pOrigin;
            Description = pDescription;
        }

        public string Description { get; set; }
        public DataOriginInfo DataOriginInfo { get; set; }
    }

    public class SearchResultList : List<SearchResult>
    {
        public long SearchedElements { get; set; }
        /// <summary>
        /// Hits is simply the number of results held in the list.
        /// </summary>
        public int Hits { get { return this.Count; } }
    }
}
