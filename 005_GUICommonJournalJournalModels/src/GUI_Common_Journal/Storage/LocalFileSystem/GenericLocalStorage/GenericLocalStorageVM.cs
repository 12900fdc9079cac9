/*
 * Lets the user point a local storage model at a directory and loads journal data from it in the
 * background. Choosing a folder through SelectDirectoryCommand sets SelectedDir, whose setter
 * passes an existing path to the model and marks data as fetchable. LoadingWorker disables the
 * view while it runs and stores what LoadData returns as its result. On completion it hands a
 * journal model to JournalVMFactory, then hides Status and enables the view again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels;
using GUI_Common_Journal.Localisations;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.Helper.DriveChecker;
using Common_Journal.DataModel.Local.ATrust;
using TSE_GUICommon;

namespace GUI_Common_Journal.Storage.LocalFileSystem.GenericLocalStorage
{
    public partial class GenericLocalStorageVM : AStorageVM, IConvertableViewModel<Common_Journal.Storage.GenericStorages.LocalStorage.GenericLocalStorage>
    {

        #region properties

        private BackgroundWorker mLoadingWorker;

        public string SelectedDir
        {
            get { return mSelectedDir; }
            // The field and the change notification are always updated, but the model only
            // receives paths that exist; a missing or empty path leaves the model and
            // DataCanbeFetched as they were.
            set
            {
                mSelectedDir = value;
                if (Model != null && Directory.Exists(value))
                {
                    Model.SetPath(value);
                    DataCanbeFetched = true;
                }

                ThrowPropertyChangedEvent("SelectedDir");
            }
        }



        #endregion

        #region attributes

        private string mSelectedDir;
        private RelayCommand mSelectDirectoryCommand;
        private Visibility mLoadingVisibility;
        #endregion


        public GenericLocalStorageVM(Common_Journal.Storage.GenericStorages.LocalStorage.GenericLocalStorage pModel) : base(pModel)
        {
            SetValues(pModel);
            // Runs after SetValues; the empty string fails Directory.Exists, so this only clears
            // the field and notifies.
            SelectedDir = "";
        }

        #region visual properties

        public Visibility LoadingVisibility
        {
            get { return mLoadingVisibility; }
            set
            {
                mLoadingVisibility = value;
                ThrowPropertyChangedEvent(nameof(LoadingVisibility));
            }
        }
        public RelayCommand SelectDirectoryCommand
        {
            get
            {
                if (mSelectDirectoryCommand == null)
                {
                    mSelectDirectoryCommand = new RelayCommand(SelectDirectoryCommandExecute,
                        SelectDirectoryCommandCanExecute);
                }

                return mSelectDirectoryCommand;
            }
        }

        private void SelectDirectoryCommandExecute(object pObj)
        {
            FreeSelectDirectory();
        }

        private static string GetMDPOSDir()
        {
            return Environment.ExpandEnvironmentVariables("%APPDATA%") + @"\MDPOS_dev\ECRData";
        }

        private static string GetDALNETECDir()
        {
            // Same pattern as GetMDPOSDir with a different subfolder.
            return Environment.ExpandEnvironmentVariables("%APPDATA%") + @"\DALNETEC\ECRData";
        }


        /// <summary>
        /// Always true, so a directory can be chosen at any time.
        /// </summary>
        private bool SelectDirectoryCommandCanExecute(object pObj)
        {
            return true;
        }

        public BackgroundWorker LoadingWorker
        {
            get
            {
                // Built once on first access with its handlers attached, so repeated reads do not
                // attach the handlers twice.
                if (mLoadingWorker == null)
                {
                    mLoadingWorker = new BackgroundWorker()
                    {
                        WorkerReportsProgress = true
                    };
                    mLoadingWorker.DoWork += LoadingWorkerDoWork;
                    mLoadingWorker.RunWorkerCompleted += LoadingWorkerCompleted;
                }

                return mLoadingWorker;
            }
        }

        private void LoadingWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            AJournalDataModel journalModel = pE.Error == null ? pE.Result as AJournalDataModel : null;
            // An error or a result that is not a journal model ends here, after hiding Status
            // and enabling the view again.
            if (journalModel == null) //nothing to do
            {
                Status.SetInvisible();
                IsEnabled = true;
                return;
            }

            // Any exception from building the journal view model is caught and dropped, so the
            // view is still re-enabled below.
            try
            {
                JournalVMFactory.Build(journalModel);
            }
            catch (Exception)
            {
            }

            Status.SetInvisible();
            IsEnabled = true;
        }

        private void LoadingWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            IsEnabled = false;
            // Without an argument the result stays null, which the completed handler treats as
            // nothing to load.
            if (pE == null || pE.Argument == null) //if nothing was updated, just do nothing
            {
                return;
            }

            pE.Result = LoadData();
        }

        private void FreeSelectDirectory()
        {
            // The dialog opens at the current SelectedDir; cancelling leaves the selection
            // unchanged.
            var f = new FolderBrowserDialog
            {
                Description = "Select directory with fiscal data",
                SelectedPath = SelectedDir
            };

            if (f.ShowDialog() == DialogResult.OK)
            {
                SelectedDir = f.SelectedPath;
            }
        }


        #endregion

        /// <summary>
        /// Hides the base Model with the concrete type; SelectedDir calls SetPath on this one.
        /// </summary>
        public Common_Journal.Storage.GenericStorages.LocalStorage.GenericLocalStorage Model { get; set; }

        public void SetValues(Common_Journal.Storage.GenericStorages.LocalStorage.GenericLocalStorage pModel)
        {
            Model = pModel;
        }

        public Common_Journal.Storage.GenericStorages.LocalStorage.GenericLocalStorage ToDataTransferObject()
        {
            return Model;
        }
    }
}
