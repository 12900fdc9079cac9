/*
 * Wraps one storage model for the UI and loads its journal data off the UI thread. ScanData clears
 * DataCanbeFetched; a SwissbitStorageVM first waits for its security data, and any other storage
 * goes straight to the background scan. The worker calls GetAll on the Model and hands back either
 * the data or the exception. On completion the list is narrowed by Filter, stored in Result and
 * announced through ScanDataCompleted. AnyDataFound follows the item count of whatever list Result
 * holds, and DataCanbeFetched, which gates FetchDataCommand, is set again when the worker
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Storage.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Model.List;
using GUI_Common_Journal.Status;
using GUI_Common_Journal.Storage;
using GUI_Common_Journal.Storage.TSE;
using log4net;
using JournalModels_AJournalDataModelList = Common_Journal.JournalModels.General.DataModel.AJournalDataModelList;

namespace GUI_Common_Journal.Storage
{
    public abstract class AStorageVM : ALoadingStatusReportingGUIComponentVM, IConvertableViewModel<AStorage>
    {
        /// <summary>
        /// Data models to keep after a scan: null keeps every item, while an empty list keeps none.
        /// It is read only in FilterResult, so a change takes effect from the next completed scan.
        /// </summary>
        public List<FiscalDataModel> Filter { get; set; }

        protected AStorageVM(AStorage pModel)
        {
            // SetValues returns early on a null model, leaving Caption, Name and the status
            // subscription unset, but the command is still enabled below.
            SetValues(pModel);

            DataCanbeFetched = true;
        }

        private bool mDataCanbeFetched;
        private BackgroundWorker mFetchDataWorker;
        private AJournalDataModelListVM mResult;
        private RelayCommand mFetchDataCommand;
        private string mName;
        private System.Windows.Media.Imaging.BitmapImage mIcon;

        public RelayCommand FetchDataCommand
        {
            // Created on first read with DataCanbeFetched as its can-execute check, so the command
            // stays disabled from the start of ScanData until the worker completes.
            get { return mFetchDataCommand ?? (mFetchDataCommand = new RelayCommand(FetchDataCommandExecute, FetchDataCommandCanExecute)); }
        }

        private void FetchDataCommandExecute(object pObj)
        {
            ScanData();
        }

        private bool FetchDataCommandCanExecute(object pObj)
        {
            return DataCanbeFetched;
        }

        public void ScanData()
        {
            // Cleared first so the fetch command is disabled while a scan is pending; only
            // FetchDataWorkerCompleted sets it back to true.
            DataCanbeFetched = false;

            // A Swissbit storage has its security data loaded before the transaction data; the
            // scan then continues in SecurityDataLoadedHandler once SecurityDataLoaded fires.
            if (this is SwissbitStorageVM)
            {
                Log.Info("Storage seems to be a SwissbitTSE. Trying to load securityData");

                SwissbitStorageVM swivmStorage = this as SwissbitStorageVM;
                if (swivmStorage != null)
                {
                    // Step 1 of a 2-step main process; SecurityDataLoadedHandler starts a fresh
                    // 2-step process for reading, and FetchDataWorkerCompleted reports it ended.
                    Model.InitMainProcess("Loading security data", 2);
                    Model.ReportMainProgress(1);
                    // Subscribed before LoadSecurityData is called, so the event is caught even if
                    // loading raises it before returning.
                    swivmStorage.SecurityDataLoaded += SecurityDataLoadedHandler;
                    swivmStorage.LoadSecurityData();
                    return;
                }
            }
            else
            {
                Log.Info("Storage is a standard-medium. Loading transactionData");
                RunBackgroundDataScanner();
            }
        }

        /*
         * Called on event SwissBit.SecurityDataLoaded
         */
        private void SecurityDataLoadedHandler(object pSender, SwissbitStorageVM.SecurityDataLoadedEventArgs pArgs)
        {
            // Runs after the Swissbit storage reports its security data; with no Model it returns
            // without starting the scan.
            if (Model == null)
            {
                return;
            }

            Model.InitMainProcess("Reading accounting data", 2);
            Model.ReportMainProgress(1);

            RunBackgroundDataScanner();
        }


        /*
         * Loads transactionData on a seperate thread
         */

        private void RunBackgroundDataScanner()
        {
            // Set and cleared around the start call only, which returns at once because the load
            // itself runs on the worker thread.
            SetLoadingStatus(true);

            // A busy worker means a scan of this storage is already running; the new request is
            // only logged, and DataCanbeFetched comes back when the running scan completes.
            if (FetchDataWorker != null && !FetchDataWorker.IsBusy)
            {
                OnScanningStarted(this, null);

                // The Model is passed as the worker argument because FetchDataDoWork is static and
                // reads it from pE.Argument.
                FetchDataWorker.RunWorkerAsync(Model);
            }
            else
            {
                Log.Info("BackgroundWorker is busy");
            }

            SetLoadingStatus(false);
        }

        public AJournalDataModelListVM Result
        {
            get
            {
                // The getter lazily creates an empty list and wires its count event. A list
                // assigned through the setter is wired there as well, so AnyDataFound follows
                // the current list.
                if (mResult == null)
                {
                    mResult = new AJournalDataModelListVM();
                    mResult.ItemCountChanged += ResultCountChangedHandler;
                }
                return mResult;
            }
            set
            {
                // The old list is unhooked before the swap so its count changes no longer update
                // AnyDataFound.
                if (mResult != null)
                {
                    mResult.ItemCountChanged -= ResultCountChangedHandler;
                }
                mResult = value;
                if (mResult != null)
                {
                    mResult.ItemCountChanged += ResultCountChangedHandler;
                }
                // Recomputes AnyDataFound for the new list right away instead of waiting for its
                // next count change.
                ResultCountChangedHandler(this, null);
                ThrowPropertyChangedEvent("Result");
            }
        }

        private bool mAnyDataFound;

        public bool AnyDataFound
        {
            get { return mAnyDataFound; }
            set
            {
                mAnyDataFound = value;
                ThrowPropertyChangedEvent("AnyDataFound");
            }
        }

        /// <summary>
        /// Created once and reused for every scan of this storage; the handlers are wired only
        /// here, so each is attached a single time.
        /// </summary>
        private BackgroundWorker FetchDataWorker
        {
            get
            {
                if (mFetchDataWorker == null)
                {
                    mFetchDataWorker = new BackgroundWorker
                    {
                        WorkerReportsProgress = true
                    };
                    mFetchDataWorker.DoWork += FetchDataDoWork;
                    mFetchDataWorker.RunWorkerCompleted += FetchDataWorkerCompleted;
                    mFetchDataWorker.ProgressChanged += StatusChangedHandler;
                }
                return mFetchDataWorker;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Exceptions from GetAll are caught and returned as the Result,
        /// so FetchDataWorkerCompleted tells success from failure by checking whether Result is an
        /// Exception.
        /// </summary>
        private static void FetchDataDoWork(object pSender, DoWorkEventArgs pE)
        {
            if (pE == null)
            {
                return;
            }

            AStorage storage = pE.Argument as AStorage;
            if (storage == null)
            {
                return;
            }

            try
            {

                Log.Info("Fetching data from: " + storage);
                JournalModels_AJournalDataModelList result = storage.GetAll();

                pE.Result = result;
                Log.Info("Result: " + result);
            }
            catch (Exception e)
            {
                string logMessage = "An error occurs while loading data from: " + storage;
                Log.Error(logMessage, e);
                pE.Result = e;
            }
        }

        private void FetchDataWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            // Reset before the null check, so the command is enabled again on every completion,
            // errors included.
            DataCanbeFetched = true;

            if (pE == null)
            {
                return;
            }

            // On error, the process is still reported ended and ScanDataCompleted is raised
            // without a result, so StorageListVM listeners re-enable on failure.
            if (pE.Result is Exception)
            {
                Exception e = pE.Result as Exception;
                // The error is shown here in the completion handler; FetchDataDoWork only logs it.
                System.Windows.MessageBox.Show("An error occurs: " + e.Message);
                OnScanDataCompleted(this, new ScanDataCompletedEventArgs(null));
                if (Model != null)
                {
                    Model.ReportProcessEnded();
                }
                return;
            }
            

            // Result is set before filtering because FilterResult reads Result.Items and then
            // replaces Result with the kept items.
            JournalModels_AJournalDataModelList data = pE.Result as JournalModels_AJournalDataModelList;
            Result = new AJournalDataModelListVM(data);

            FilterResult();

            // Listeners receive the filtered list, and ScanDataCompleted is raised before the main
            // process is reported ended.
            OnScanDataCompleted(this, new ScanDataCompletedEventArgs(Result));

            if (Model != null)
            {
                Model.ReportProcessEnded();
            }
        }

        public System.Windows.Media.Imaging.BitmapImage Icon
        {
            get { return mIcon; }
            set
            {
                mIcon = value;
                ThrowPropertyChangedEvent("Icon");
            }
        }

        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                ThrowPropertyChangedEvent("Name");
            }
        }

        public bool DataCanbeFetched
        {
            get { return mDataCanbeFetched; }
            set
            {
                mDataCanbeFetched = value;
                ThrowPropertyChangedEvent("DataCanbeFetched");
            }
        }

        public AStorage Model { get; set; }

        /// <summary>
        /// Caption and Name both take the model's Name, and the model's StatusChanged is forwarded
        /// through the inherited handler.
        /// </summary>
        public void SetValues(AStorage pModel)
        {
            Model = pModel;

            if (Model == null)
            {
                return;
            }
            Caption = Model.Name;
            Model.StatusChanged += RethrowStatusChangedHandler;
            Name = Model.Name;
        }

        public AStorage ToDataTransferObject()
        {
            // Returns the same AStorage instance the view model wraps, so changes to it are seen
            // through both.
            return Model;
        }

        /// <summary>
        /// Example: with Filter holding A and B, items named A, C, B become A, B; an item lacking a
        /// Model or metadata is dropped. Each Filter entry equal to an item's name adds that item
        /// once, so a repeated entry adds it again.
        /// </summary>
        private void FilterResult()
        {
            if (Filter == null)
            {
                return;
            }

            if (Result == null || Result.Items == null)
            {
                return;
            }

            AJournalDataModelListVM results = new AJournalDataModelListVM();
            foreach (AJournalDataModelVM item in Result.Items)
            {
                if (item == null || item.Model == null || item.Model.JournalDataModelMetadata == null)
                {
                    continue;
                }

                FiscalDataModel name = item.Model.JournalDataModelMetadata.Name;
                foreach (FiscalDataModel filter in Filter)
                {
                    if (filter == name)
                    {
                        results.Add(item);
                    }
                }
            }
            // Going through the setter moves the count subscription to the filtered list.
            Result = results;
        }

        private void ResultCountChangedHandler(object pSender, ListVM<AJournalDataModelVM>.ItemCountChangedEventArgs pArgs)
        {
            if (Result == null || Result.Items == null)
            {
                AnyDataFound = false;
                return;
            }
            // True only when the current list holds at least one item.
            AnyDataFound = Result.Items.Count > 0;
        }

        public delegate void ScanStartedEvent(object pSender, ScanStartedEventArgs pArgs);
        public event ScanStartedEvent ScanningStarted;
        /// <summary>
        /// Raised only when the worker actually starts, with null arguments; StorageListVM disables
        /// itself on it.
        /// </summary>
        protected virtual void OnScanningStarted(object pPsender, ScanStartedEventArgs pPargs)
        {
            if (ScanningStarted != null)
            {
                ScanningStarted(pPsender, pPargs);
            }
        }
        public class ScanStartedEventArgs
        {
            public ScanStartedEventArgs()
            {

            }
        }

        public delegate void ScanDataCompletedEvent(object pSender, ScanDataCompletedEventArgs pArgs);
        public event ScanDataCompletedEvent ScanDataCompleted;
        /// <summary>
        /// Raised on each completion, with the filtered list or, after an error, a null Result.
        /// </summary>
        protected virtual void OnScanDataCompleted(object pSender, ScanDataCompletedEventArgs pArgs)
        {
            if (ScanDataCompleted != null)
            {
                ScanDataCompleted(pSender, pArgs);
            }
        }
        public class ScanDataCompletedEventArgs
        {
            public ScanDataCompletedEventArgs(AJournalDataModelListVM pResult)
            {
                Result = pResult;
            }

            public AJournalDataModelListVM Result { get; set; }
        }
    }
}
