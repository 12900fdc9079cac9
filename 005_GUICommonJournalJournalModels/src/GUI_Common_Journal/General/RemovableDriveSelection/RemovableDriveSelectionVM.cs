/*
 * Lists the names of removable drives for selection. The constructor and the refresh command both
 * run InitRemovableDrives. It ensures Items exists, clears it, adds the Name of each drive whose
 * DriveType is Removable (a root such as E:\) and then selects the first entry.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System;
using IO = System.IO;

namespace GUI_Common_Journal.General.RemovableDriveSelection {
    public class RemovableDriveSelectionVM : ListVM<String> {
        public RemovableDriveSelectionVM() {
            InitRemovableDrives();
        }

        private void InitRemovableDrives() {
            if (Items == null) {
                Items = new System.Collections.ObjectModel.ObservableCollection<String>();
            }
            Items.Clear();
            IO.DriveInfo[] lDrives = IO.DriveInfo.GetDrives();
            foreach (IO.DriveInfo item in lDrives) {
                if (item == null) {
                    continue;
                }
                if (item.DriveType == IO.DriveType.Removable) {
                    Add(item.Name);
                }
            }

            // Runs after the list is rebuilt, so the selection follows the new contents.
            SelectFirstItem();
        }

        #region RelayCommand
        private RelayCommand mRelayCommand;
        /// <summary>
        /// Acts as the refresh command despite its name. It is always executable; each run rescans
        /// the drives and resets the selection to the first entry.
        /// </summary>
        public RelayCommand RelayCommand {
            get {
                if (mRelayCommand == null) {
                    mRelayCommand = new RelayCommand(RefreshCommandExecute, RefreshCommandCanExecute);
                }
                return mRelayCommand;
            }
        }

        private void RefreshCommandExecute(object pObj) {
            InitRemovableDrives();
        }

        private bool RefreshCommandCanExecute(object pObj) {
            return true;
        }
        #endregion RelayCommand
    }
}
