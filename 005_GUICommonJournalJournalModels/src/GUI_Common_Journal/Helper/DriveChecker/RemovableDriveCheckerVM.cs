/*
 * Lists the machine's removable drives for selection. The first read of RemovableDrives creates
 * the list and fills it. Refresh, which RefreshCommand also runs, empties the list and refills it
 * from DriveInfo.GetDrives. Only drives of type Removable that report ready are taken, each
 * wrapped in a RemovableDriveVM captioned by its volume label and root.
 */
using System.IO;
using System.Windows;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.Helper.DriveChecker
{
    /// <summary>
    /// The removable drives that are ready, read again on refresh; the first one is selected.
    /// </summary>
    public class RemovableDriveCheckerVM : ABaseVM
    {
        private ListVM<RemovableDriveVM> mRemovableDrives;
        private Visibility mRefreshCommandVisibility;
        private RelayCommand mRefreshCommand;

        public ListVM<RemovableDriveVM> RemovableDrives
        {
            get
            {
                if (mRemovableDrives == null)
                {
                    // The field is set before Refresh runs, because Refresh reads RemovableDrives
                    // again; if the field were still null, that read would re-enter this branch.
                    mRemovableDrives = new ListVM<RemovableDriveVM>();
                    Refresh();
                }
                return mRemovableDrives;
            }
        }

        public Visibility RefreshCommandVisibility
        {
            get => mRefreshCommandVisibility;
            set
            {
                mRefreshCommandVisibility = value;
                ThrowPropertyChangedEvent();
            }
        }

        /// <summary>
        /// The command is created once, on first read, and reused after that.
        /// </summary>
        public RelayCommand RefreshCommand => mRefreshCommand ?? (mRefreshCommand = new RelayCommand(pObj => Refresh()));

        public void Refresh()
        {
            RemovableDrives.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Drives that are not ready are skipped; reading the VolumeLabel of such a drive,
                // as the caption does, throws an IOException.
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                {
                    RemovableDrives.Add(new RemovableDriveVM(drive));
                }
            }
            RemovableDrives.SelectFirstItem();
        }
    }

    /// <summary>
    /// One removable drive, captioned with its label and root.
    /// </summary>
    public class RemovableDriveVM : ABaseVM
    {
        public RemovableDriveVM(DriveInfo pDriveInfo)
        {
            DriveInfo = pDriveInfo;
            // Example: label "USB" on root "E:\" gives "USB (E:\)".
            Caption = pDriveInfo.VolumeLabel + " (" + pDriveInfo.Name + ")";
        }

        public DriveInfo DriveInfo { get; }
    }
}
