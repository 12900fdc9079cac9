/*
 * Gathers journal data for display from two kinds of source: the storages of a storage list
 * filtered by storage type and supported models, and a directory picked by the user or taken from
 * application data. Storage results arrive through the storage list's SingeResultAvailable event.
 * Each item is wrapped with its storage, added to Results, and announced through
 * SingleResultAvailable. Selecting an entry in Results is passed on as DataSelected with that
 * entry's data. StorageList and Results are built on first read, and setting StorageList to null
 * makes the next read build a fresh list, which is how refresh and rescan work.
 */
namespace GUI_Common_Journal.Helper.DataLoader
{
    using System.Windows;
    using Common_Journal.General;
    using Common_Journal.General.Enumerals;
    using Common_Journal.Helper.JournalLoader;
    using Common_Journal.JournalModels.General.DataModel;
    using Common_Journal.Storage.General;
    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.Helper.DataLoader.General.Result;
    using GUI_Common_Journal.JournalModels.General.Model;
    using GUI_Common_Journal.Status;
    using GUI_Common_Journal.Storage;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Helper_Versioning.DataTypes.Helper;

    public class DataLoaderVM : ALoadingStatusReportingGUIComponentVM
    {
        /// <summary>
        /// Carries one loaded data model to SingleResultAvailable subscribers.
        /// </summary>
        public class SingleResultAvailableEventArgs
        {
            public SingleResultAvailableEventArgs(AJournalDataModelVM pSingleResultData)
            {
                this.Data = pSingleResultData;
            }

            public AJournalDataModelVM Data { get; set; }
        }

        public class ScanDataCompletedEventArgs
        {
        }

        /// <summary>
        /// Carries the data of the result selected in Results to DataSelected subscribers.
        /// </summary>
        public class DataSelectedEventArgs
        {
            public DataSelectedEventArgs(AJournalDataModelVM pModel)
            {
                this.Model = pModel;
            }

            public AJournalDataModelVM Model { get; set; }
        }

        private StorageListVM mStorageList;

        private LoaderResultListVM mResults;

        private RelayCommand mScanCommand;

        private Visibility mRefreshButtonVisibility;

        private RelayCommand mOpenDirectoryCommand;

        private RelayCommand mSortOutDupesCommand;

        private Visibility mOtherSourcesVisibility;

        private RelayCommand mRefreshStorageListCommand;

        /// <summary>
        /// Passed to the storage factory each time StorageList is rebuilt, so every rebuilt list
        /// holds storages of this type only.
        /// </summary>
        private StorageType StorageTypeFilter { get; set; }

        /// <summary>
        /// Stays null when the single-argument constructor is used, and the StorageList getter then
        /// passes null to SetDataModelsExclusive.
        /// </summary>
        private List<FiscalDataModel> ModelsSupported { get; set; }

        public DataLoaderVM(StorageType pType)
        {
            this.StorageTypeFilter = pType;
            // Both sections start visible; HideRefreshButton collapses the refresh button later,
            // and OtherSourcesVisibility can be changed through its public setter.
            this.RefreshButtonVisibility = Visibility.Visible;
            this.OtherSourcesVisibility = Visibility.Visible;
        }

        public DataLoaderVM(StorageType pType, List<FiscalDataModel> pModelsSupported)
            : this(pType)
        {
            // Restricts the storage list to the given models, which creates the list through the
            // StorageList getter; each rebuilt list gets the same restriction.
            this.ModelsSupported = pModelsSupported;
            this.SetDataModelsExclusive(pModelsSupported);
        }

        public Visibility OtherSourcesVisibility
        {
            get
            {
                return this.mOtherSourcesVisibility;
            }

            set
            {
                this.mOtherSourcesVisibility = value;
                this.ThrowPropertyChangedEvent("OtherSourcesVisibility");
            }
        }

        public StorageListVM StorageList
        {
            get
            {
                // The list is built on first read and again after it was set to null, which
                // RefreshStorageListCommand and ScanForData do. If the factory returns null, null
                // is returned and the next read tries again.
                if (this.mStorageList == null)
                {
                    this.mStorageList = SingletonBase<StorageVMFactory>.Instance.GetAll(this.StorageTypeFilter);

                    if (this.mStorageList != null)
                    {
                        this.mStorageList.SetDataModelsExclusive(this.ModelsSupported);
                        // An empty list is hidden and gets no handler and no selection, so its
                        // results never reach Results through this view model.
                        if (this.mStorageList.Items == null || this.mStorageList.Items.Count < 1)
                        {
                            this.mStorageList.SetInvisible();
                        }
                        else
                        {
                            // The handler is attached before the first item is selected, so any
                            // result raised while selecting is caught.
                            this.mStorageList.SingeResultAvailable += this.SingleResultAvailableHandler;

                            this.mStorageList.SelectFirstItem();
                        }
                    }
                }

                return this.mStorageList;
            }

            set
            {
                // Setting null does not rebuild at once; the change notification lets bound views
                // read the property again, and that read runs the rebuild in the getter.
                this.mStorageList = value;
                this.ThrowPropertyChangedEvent("StorageList");
            }
        }

        public LoaderResultListVM Results
        {
            get
            {
                if (this.mResults == null)
                {
                    // Created on first read with this view model passed in; selection changes of
                    // this list are passed on through SelectedResultChangedHandler.
                    this.mResults = new LoaderResultListVM(this);
                    this.mResults.DataSelected += this.SelectedResultChangedHandler;
                }

                return this.mResults;
            }

            set
            {
                this.mResults = value;
                this.ThrowPropertyChangedEvent("Results");
            }
        }

        public Visibility RefreshButtonVisibility
        {
            get
            {
                return this.mRefreshButtonVisibility;
            }

            set
            {
                this.mRefreshButtonVisibility = value;
                this.ThrowPropertyChangedEvent("RefreshButtonVisibility");
            }
        }

        public RelayCommand RefreshStorageListCommand
        {
            get
            {
                if (this.mRefreshStorageListCommand == null)
                {
                    this.mRefreshStorageListCommand = new RelayCommand(this.RefreshStorageListCommandExecute, this.RefreshStorageListCommandCanExecute);
                }

                return this.mRefreshStorageListCommand;
            }
        }

        private void RefreshStorageListCommandExecute(object pObj)
        {
            // Dropping the list makes the next read fetch the storages anew from the factory;
            // unlike ScanForData, this leaves Results untouched.
            this.StorageList = null;
        }

        private bool RefreshStorageListCommandCanExecute(object pObj)
        {
            // IsEnabled comes from the base class, so refresh is blocked while the component is
            // disabled.
            return this.IsEnabled;
        }

        public RelayCommand ScanAllSourcesCommand
        {
            get
            {
                if (this.mScanCommand == null)
                {
                    this.mScanCommand = new RelayCommand(this.ScanAllSourcesCommandExecute, ScanAllSourcesCommandCanExecute);
                }

                return this.mScanCommand;
            }
        }

        private void ScanAllSourcesCommandExecute(object pObj)
        {
            this.ScanForData();
        }

        private static bool ScanAllSourcesCommandCanExecute(object pObj)
        {
            // Scanning is always allowed, whatever IsEnabled says.
            return true;
        }

        public RelayCommand LoadFromDirectoryCommand
        {
            get
            {
                if (this.mOpenDirectoryCommand == null)
                {
                    this.mOpenDirectoryCommand = new RelayCommand(this.LoadFromDirectoryCommandExecute, this.LoadFromDirectoryCommandCanExecute);
                }

                return this.mOpenDirectoryCommand;
            }
        }

        private void LoadFromDirectoryCommandExecute(object pObj)
        {
            // The command parameter picks the source: "ChooseDir" opens a folder dialog and
            // "DALNETEC3" uses the DALNETEC3 folder under roaming application data. Any other value does
            // nothing.
            if (pObj == null)
            {
                return;
            }

            var commandName = pObj.ToString();
            // An empty parameter string is treated like a missing one.
            if (string.IsNullOrEmpty(commandName)

                )
            {
                return;
            }

            // Empty means no directory: an unknown command name and a cancelled dialog both leave
            // it empty and end at the check below.
            var tmpActualDirectory = "";
            switch (commandName)
            {
                case "ChooseDir":
                    tmpActualDirectory = DataLoaderVM.ChooseDirectory();
                    break;
                case "DALNETEC3":
                    tmpActualDirectory = GetDALNETEC3Dir();
                    break;
                default:
                    break;
            }

            if (string.IsNullOrEmpty(tmpActualDirectory))
            {
                return;
            }

            // Everything the general loader finds in the directory is appended to Results; earlier
            // results stay, since nothing is cleared here.
            AJournalDataModelList tmpResult = new GeneralJournalLoader().LoadFromDirectory(tmpActualDirectory, true, null);
            this.Results.Add(tmpResult);
        }

        private string GetDALNETEC3Dir()
        {
            var appDataDir = System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData);
            // For example, if ApplicationData resolves to R, the result is R\DALNETEC3; the folder
            // is not checked for existence here.
            return appDataDir + "\\DALNETEC3";
        }

        private static string ChooseDirectory()
        {
            // The using block disposes the dialog on every path. Any result other than OK, such as
            // Cancel, yields an empty string, which the caller treats as nothing chosen.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                var dialogResult = dialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }

            return "";
        }

        private bool LoadFromDirectoryCommandCanExecute(object pObj)
        {
            return true;
        }

        private void SetDataModelsExclusive(List<FiscalDataModel> pModelsSupported)
        {
            // Reading StorageList here builds the list when it does not exist yet; if the factory
            // yields null, the restriction is skipped.
            if (this.StorageList == null)
            {
                return;
            }

            this.StorageList.SetDataModelsExclusive(pModelsSupported);
        }

        public void ScanForData()
        {
            // Order matters: old results are cleared first. The list is then dropped and read
            // again, so a fresh list is built with the current filter and models and has its
            // handler attached. Only then are all storages scanned, and an empty rebuilt list is
            // hidden but still scanned.
            if (this.Results != null)
            {
                this.Results.Clear();
            }

            this.StorageList = null;

            if (this.StorageList != null)
            {
                this.StorageList.ScanAllStorages();
            }
        }

        public void HideRefreshButton()
        {
            // Collapsed removes the button from the layout instead of leaving empty space.
            this.RefreshButtonVisibility = Visibility.Collapsed;
        }

        public delegate void SingleResultAvailableEvent(object pSender, SingleResultAvailableEventArgs pArgs);

        public event SingleResultAvailableEvent SingleResultAvailable;

        protected virtual void OnSingleResultAvailable(object pPsender, SingleResultAvailableEventArgs pPargs)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a call on null.
            var tmpEvent = this.SingleResultAvailable;
            if (tmpEvent != null)
            {
                tmpEvent(pPsender, pPargs);
            }
        }

        public delegate void ScanDataCompletedEvent(object pSender, ScanDataCompletedEventArgs pArgs);

        public event ScanDataCompletedEvent ScanComplete;

        protected virtual void OnScanComplete(object pSender, ScanDataCompletedEventArgs pArgs)
        {
            // Same local-copy pattern as OnSingleResultAvailable.
            var tmpEvent = this.ScanComplete;
            if (null != tmpEvent)
            {
                tmpEvent(pSender, pArgs);
            }
        }

        public delegate void DataSelectedEvent(object pSender, DataSelectedEventArgs pArgs);

        public event DataSelectedEvent DataSelected;

        protected virtual void OnDataSelected(object pSender, DataSelectedEventArgs pArgs)
        {
            var tmpEvent = this.DataSelected;
            if (null != tmpEvent)
            {
                tmpEvent(pSender, pArgs);
            }
        }

        private void SelectedResultChangedHandler(object pSender, DataSelectedEventArgs pDataSelectedEventArgs)
        {
            // The event arguments are ignored and the current SelectedItem of Results is read
            // instead. Nothing is raised when there is no selection, and subscribers see this view
            // model as sender, not the result list.
            if (this.Results == null || this.Results.SelectedItem == null)
            {
                return;
            }

            var tmpResult = this.Results.SelectedItem;
            if (tmpResult != null)
            {
                this.OnDataSelected(this, new DataSelectedEventArgs(tmpResult.Data));
            }
        }

        private void SingleResultAvailableHandler(object pSender, StorageListVM.SingleResultAvailableEventArgs pArgs)
        {
            // Each item of the storage result becomes its own result entry and raises its own
            // SingleResultAvailable event.
            if (pArgs != null && pArgs.Data != null && pArgs.Data.Items != null)
            {
                foreach (AJournalDataModelVM tmpData in pArgs.Data.Items)
                {
                    // Each item is paired with the storage that delivered it.
                    LoaderResultVM tmpResult = new LoaderResultVM(tmpData, pArgs.Storage);
                    this.Results.Add(tmpResult);
                    // Raised after the entry is added, so a subscriber already finds it in
                    // Results.
                    this.OnSingleResultAvailable(this, new SingleResultAvailableEventArgs(tmpResult.Data));
                }
            }
        }
    }
}
