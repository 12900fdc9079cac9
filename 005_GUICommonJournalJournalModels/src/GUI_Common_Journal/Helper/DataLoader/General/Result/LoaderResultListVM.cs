/*
 * Holds the journal results shown by the owning DataLoaderVM and offers commands on the selected
 * result. Extraction disables the owner, shows a status and starts the selected security
 * datamodel's asynchronous journal extraction. When its background worker completes, it appends
 * the extracted journals and restores the owner. Other commands open the result's base folder,
 * drop results whose file checksum repeats, and raise DataSelected with the chosen data. The Add
 * overloads turn journal models or view model lists into LoaderResultVM entries, using
 * JournalVMFactory where a model needs a view model, and each entry they create gets a null
 * origin.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Model.List;
using GUI_Common_Journal.JournalModels.ReceiptPool.Model;
using GUI_Common_Journal.JournalModels.Security;
using GUI_Common_Journal.JournalModels.UFCE.Model.List;
using GUI_Common_Journal.Storage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace GUI_Common_Journal.Helper.DataLoader.General.Result {
    public class LoaderResultListVM : ListVM<LoaderResultVM> {
        public LoaderResultListVM(DataLoaderVM pDataLoaderVM) {
            Owner = pDataLoaderVM;
        }

        /// <summary>
        /// The DataLoaderVM whose IsEnabled and Status the extraction drives; set once by the
        /// constructor.
        /// </summary>
        private DataLoaderVM Owner { get; }

        public bool ElementExists(Result.LoaderResultVM pSingleResult) {
            return false;
        }

        #region DataSelectedEventclass

        /// <summary>
        /// Raised by the select command with the selected result's data; handlers are attached from
        /// outside.
        /// </summary>
        public event DataLoaderVM.DataSelectedEvent DataSelected;

        protected virtual void OnDataSelected(object pSender,
                                                             DataLoaderVM.DataSelectedEventArgs pArgs) {
            if (DataSelected != null) {
                DataSelected(pSender, pArgs);
            }
        }

        #endregion DataSelectedEventclass

        #region ExtractAllJournalsCommand

        private RelayCommand mExtractAllJournalsCommand;
        public RelayCommand ExtractAllJournalsCommand {
            get {
                if (mExtractAllJournalsCommand == null) {
                    mExtractAllJournalsCommand =
                                        new RelayCommand(ExtractAllJournalsCommandExecute,
                                                                        ExtractAllJournalsCommandCanExecute);
                }
                return mExtractAllJournalsCommand;
            }
        }

        private void ExtractAllJournalsCommandExecute(object pObj) {
            if (SelectedItem == null || SelectedItem.Data == null) {
                return;
            }

            // Only security datamodel view models can extract journals; any other data type makes
            // the command do nothing.
            var lFileAnalyser = SelectedItem.Data as ASecurityDatamodelVM;
            if (lFileAnalyser == null) {
                return;
            }

            // Blocks the owner and shows a fixed 50 percent status until
            // JournalExtractionCompletedHandler reverses both.
            Owner.IsEnabled = false;
            Owner.Status.SetVisible(true);
            Owner.Status.SetStatus(50, "Extracting");
            lFileAnalyser.ExtractCashregisterJournalAsync();
            // The completion handler is attached on each execution, after the asynchronous
            // extraction has been started.
            lFileAnalyser.Model.JournalExtractorWorker.RunWorkerCompleted +=
                                new RunWorkerCompletedEventHandler(JournalExtractionCompletedHandler);
        }

        private void JournalExtractionCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE) {
            // A failed worker yields null, and a successful result of any other type also becomes
            // null through the as cast.
            Common_Journal.JournalModels.General.DataModel.CashregisterJournalList lList =
                                  pE.Error == null
                                  ? pE.Result as Common_Journal.JournalModels.General.DataModel.CashregisterJournalList
                                  : null;

            // Resolves to the private CashregisterJournalList overload, which builds the view
            // models through JournalVMFactory and appends one result per journal.
            Add(lList);
            // Runs whether or not the extraction failed, so the owner is re-enabled and the status
            // hidden in both cases.
            Owner.IsEnabled = true;
            Owner.Status.SetInvisible();
        }

        private bool ExtractAllJournalsCommandCanExecute(object pObj) {
            // Stays disabled while any thread on the selected model is running, so a second
            // extraction cannot start on the same model.
            return (SelectedItem !=null
                            && SelectedItem.Data is ASecurityDatamodelVM
                            && !SelectedItem.Data.Model.AnyThreadRunning());
        }
        #endregion ExtractAllJournalsCommand

        #region OpenDirectoryCommand

        private RelayCommand mOpenDirectoryCommand;
        public RelayCommand OpenDirectoryCommand {
            get {
                if (mOpenDirectoryCommand == null) {
                    mOpenDirectoryCommand =
                                        new RelayCommand(OpenDirectoryCommandExecute,
                                                                        OpenDirectoryCommandCanExecute);
                }
                return mOpenDirectoryCommand;
            }
        }
        private void OpenDirectoryCommandExecute(object pObj) {
            if (SelectedItem == null
                            || SelectedItem.Data == null
                            || String.IsNullOrEmpty(SelectedItem.Data.BasePath)) {
                return;
            }

            String lPath = SelectedItem.Data.BasePath;
            if (String.IsNullOrEmpty(lPath)) {
                return;
            }

            // Nothing happens for a path that no longer exists; otherwise the folder path is
            // passed to Process.Start.
            DirectoryInfo lDir = new DirectoryInfo(lPath);
            if (lDir.Exists) {
                Process.Start(lPath);
            }
        }

        private bool OpenDirectoryCommandCanExecute(object pObj) {
            return (SelectedItem != null
                            && SelectedItem.Data != null
                            && !String.IsNullOrEmpty(SelectedItem.Data.BasePath));
        }

        #endregion OpenDirectoryCommand

        #region SortOutDupesCommand

        private RelayCommand mSortOutDupesCommand;
        public RelayCommand SortOutDupesCommand {
            get {
                if (mSortOutDupesCommand == null) {
                    mSortOutDupesCommand =
                                        new RelayCommand(SortOutDupesCommandExecute,
                                                                        SortOutDupesCommandCanExecute);
                }
                return mSortOutDupesCommand;
            }
        }

        private void SortOutDupesCommandExecute(object pObj) {
            HideDupes();
        }

        private bool SortOutDupesCommandCanExecute(object pObj) {
            // Enabled only when there is at least one result.
            return (Items != null && Items.Count>0);
        }

        #endregion SortOutDupesCommand

        #region SelectDataCommand

        private RelayCommand mSelectDataCommand;
        public RelayCommand SelectDataCommand {
            get {
                if (mSelectDataCommand == null) {
                    mSelectDataCommand =
                                        new RelayCommand(SelectDataCommandExecute,
                                                                        SelectDataCanExecute);
                }
                return mSelectDataCommand;
            }
        }

        private void SelectDataCommandExecute(object pObj) {
            if (SelectedItem == null) {
                return;
            }
            // The sender is this list, and the event args carry the selected result's Data.
            OnDataSelected(this, new DataLoaderVM.DataSelectedEventArgs(SelectedItem.Data));
        }

        private bool SelectDataCanExecute(object pObj) {
            return (SelectedItem != null && SelectedItem.Data != null);
        }
        #endregion SelectDataCommand

        /// <summary>
        /// Passes each element of the journal model list to the Add overload that matches its type;
        /// a null list is ignored.
        /// </summary>
        public void Add(Common_Journal.JournalModels.General.DataModel.AJournalDataModelList pJournalList) {
            if (pJournalList == null) {
                return;
            }

            foreach (var lJournal in pJournalList) {
                Add(lJournal);
            }
        }
        /// <summary>
        /// Reuses the view models already in the list and pairs each with a null origin; a null
        /// list or null Items is ignored.
        /// </summary>
        public void Add(AJournalDataModelListVM pJournalList) {
            if (pJournalList == null || pJournalList.Items == null) {
                return;
            }
            foreach (var item in pJournalList.Items) {
                LoaderResultVM lVM = new LoaderResultVM(item, null);
                Add(lVM);
            }
        }

        private void Add(Common_Journal.JournalModels.General.DataModel.AJournalDataModel pJournalList) {
            // Builds the view model through JournalVMFactory and wraps it as a result with a null
            // origin.
            LoaderResultVM lVM = new LoaderResultVM(JournalVMFactory.Build(pJournalList), null);
            Add(lVM);
        }

        private void Add(Common_Journal.JournalModels.General.DataModel.CashregisterJournalList pJournalList) {
            AJournalDataModelListVM lList = JournalVMFactory.Build(pJournalList);
            // Nothing is added if the factory returns null or a list without Items.
            if(lList!=null && lList.Items != null) {
                foreach (var item in lList.Items) {
                    LoaderResultVM lVM = new LoaderResultVM( item, null);
                    Add(lVM);
                }
            }
        }

        /// <summary>
        /// Keeps the first result for each file checksum, in list order: checksums 5, 7, 5 keep the
        /// first two entries. Results without Data, Model or FileInfo are dropped as well, because
        /// they never reach the new collection.
        /// </summary>
        private void HideDupes() {
            List<long> lChecksums = new List<long>();

            ObservableCollection<LoaderResultVM> lNewList = new ObservableCollection<LoaderResultVM>();
            if (Items != null) {
                foreach (Result.LoaderResultVM item in Items) {
                    if (item != null
                                    && item.Data != null
                                    && item.Data.Model != null
                                    && item.Data.Model.FileInfo != null) {
                        long lChecksum = item.Data.Model.FileInfo.GetSimpleChecksum();
                        if (!lChecksums.Contains(lChecksum)) {
                            lChecksums.Add(lChecksum);
                            lNewList.Add(item);
                        }
                    }
                }
            }

            // Replaces Items with the filtered collection rather than removing entries from the
            // existing one.
            Items = lNewList;
        }
    }
}
