/*
 * Base for journal searches. SearchCommand builds a parameter from the command parameter through
 * the subclass's GetParameter and starts the journal's searcher on its worker. On completion the
 * hits replace Results. Selecting a hit moves the journal's selection to that hit's data origin
 * through SelectDataByDataOrigin. The model given to the base is the journal model's searcher.
 */
using System.ComponentModel;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.General.BackgroundTask;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;

namespace GUI_Common_Journal.JournalModels.General.Search
{
    /// <summary>
    /// Searches a journal in the background. The search command's parameter names what to search
    /// by; selecting a hit selects its data in the journal.
    /// </summary>
    public abstract class AJournalModelSearcherVM : ABackgroundTaskVM
    {
        private RelayCommand mSearchCommand;
        private ListVM<SearchResultVM> mResults;

        /// <summary>
        /// The null-conditional chain hands the base a null model, instead of throwing here, when
        /// the journal or its model is missing.
        /// </summary>
        protected AJournalModelSearcherVM(AJournalDataModelVM pJournal) : base(pJournal?.Model?.Searcher)
        {
            Journal = pJournal;
        }

        public AJournalDataModelVM Journal { get; set; }

        public AJournalModelSearcher Searcher => Model as AJournalModelSearcher;

        public ListVM<SearchResultVM> Results
        {
            get
            {
                // The handler is attached only when the list is created, so it is subscribed once,
                // however often Results is read.
                if (mResults == null)
                {
                    mResults = new ListVM<SearchResultVM>();
                    mResults.SelectedItemChanged += SelectedResultChangedHandler;
                }
                return mResults;
            }
        }

        /// <summary>
        /// The command parameter's text names the criterion; without a parameter, GetParameter gets
        /// null. CanExecute blocks a new search while the worker is missing or busy.
        /// </summary>
        public RelayCommand SearchCommand =>
            mSearchCommand ?? (mSearchCommand = new RelayCommand(
                pObj => Searcher.StartSearch_Async(GetParameter(pObj?.ToString())),
                pObj => Searcher?.Thread != null && !Searcher.Thread.IsBusy));

        /// <summary>
        /// The parameter of a search by the given criterion (a SearchBy name).
        /// </summary>
        protected abstract AJournalModelSearchParameter GetParameter(string pToString);

        protected override void TaskCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE)
        {
            Status.SetInvisible();
            // The list is cleared before the result is checked, so a search that ends with an
            // error leaves it empty instead of showing old hits.
            Results.Clear();
            if (pE?.Error == null && pE?.Result is SearchResultList hits)
            {
                foreach (SearchResult hit in hits)
                {
                    Results.Add(new SearchResultVM(hit));
                }
            }
        }

        private void SelectedResultChangedHandler(object pSender, ListVM<SearchResultVM>.SelectedItemChangedEventArgs pArgs)
        {
            // A null new item, or a hit without data-origin info, leaves the journal's selection
            // as it is.
            if (pArgs?.NewItem?.Model?.DataOriginInfo != null)
            {
                Journal?.SelectDataByDataOrigin(pArgs.NewItem.Model.DataOriginInfo);
            }
        }
    }

    /// <summary>
    /// One search hit.
    /// </summary>
    public class SearchResultVM : ABaseVM
    {
        public SearchResultVM(SearchResult pModel)
        {
            Model = pModel;
            // A null model gives a null caption.
            Caption = pModel?.Description;
        }

        public SearchResult Model { get; }
    }
}
