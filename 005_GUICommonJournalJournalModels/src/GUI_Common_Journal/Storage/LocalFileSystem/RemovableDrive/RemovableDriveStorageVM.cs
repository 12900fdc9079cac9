/*
 * Specialises the local storage view model for removable drives. A lazily created drive checker
 * lists the drives. Choosing one sets SelectedDir to that drive's root, which passes the path to
 * the model through the inherited setter, and marks data as fetchable. The constructor sets the
 * removable drive icon.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.Helper.DriveChecker;
using GUI_Common_Journal.Storage.LocalFileSystem.GenericLocalStorage;

namespace GUI_Common_Journal.Storage.LocalFileSystem.RemovableDrive
{
    public class RemovableDriveStorageVM: GenericLocalStorageVM, IConvertableViewModel<RemovableLocalStorage>
    {

        #region attributes

        private RemovableDriveCheckerVM mDriveChecker;
        private BackgroundWorker mBackgroundRefreshWorker;

        #endregion

        #region properties

        public RemovableDriveCheckerVM DriveChecker
        {
            get
            {
                if (mDriveChecker == null)
                {
                    // The refresh command is hidden, and the selection handler is attached only
                    // here, to the checker this getter creates.
                    mDriveChecker = new RemovableDriveCheckerVM
                    {
                        RefreshCommandVisibility = Visibility.Collapsed
                    };

                    mDriveChecker.RemovableDrives.SelectedItemChanged += SelectedDriveChanged;
                }

                return mDriveChecker;
            }
            set
            {
                mDriveChecker = value;
                ThrowPropertyChangedEvent("DriveChecker");
            }
        }

        #endregion

        #region eventhandler

        private void SelectedDriveChanged(object pPsender,
            ListVM<RemovableDriveVM>.SelectedItemChangedEventArgs pPargs)
        {
            // A cleared selection is ignored, keeping the previous directory.
            if ((DriveChecker == null) || (DriveChecker.RemovableDrives == null) ||
                DriveChecker.RemovableDrives.SelectedItem == null)
                return;

            RemovableDriveVM selectedRemovableDriveVM = DriveChecker.RemovableDrives.SelectedItem;
            // A drive mounted as E: gives E:\ here; DataCanbeFetched is set afterwards even if the
            // base setter found no such directory.
            SelectedDir = selectedRemovableDriveVM.DriveInfo.RootDirectory.ToString();
            DataCanbeFetched = true;
        }

        #endregion

        public RemovableDriveStorageVM(RemovableLocalStorage pModel) : base(pModel)
        {
            SetValues(pModel);
            Icon = new BitmapImage(new Uri("pack://application:,,,/GUI_Common_Journal;component/Images/Removable-Drive-icon.png"));
        }

        /// <summary>
        /// Hides the inherited Model properties with the removable type, filled by SetValues in the
        /// constructor.
        /// </summary>
        public RemovableLocalStorage Model { get; set; }

        public void SetValues(RemovableLocalStorage pModel)
        {
            Model = pModel;
        }

        public RemovableLocalStorage ToDataTransferObject()
        {
            return Model;
        }
    }
}
