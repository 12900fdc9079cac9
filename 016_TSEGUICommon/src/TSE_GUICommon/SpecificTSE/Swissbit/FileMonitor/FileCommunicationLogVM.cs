/*
 * Lists the entries of a device communication log for an owning TSE view model. Refresh clears the
 * list and reloads the log from the owner's model when that model is a BribelixTSE. Clear Log
 * empties the list, tells the device to clear its log and resets Model to an empty log. Export
 * writes every listed entry to a text file and opens it. SetValues only appends wrappers, so each
 * command clears Items before loading.
 */
using System.IO;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.SpecificTSE.Swissbit.FileMonitor
{
    public class FileCommunicationLogVM : ListVM<CommunicationLogEntryVM>, IConvertableViewModel<BribeLix.Files.FileCommunicationLog>
    {
        public FileCommunicationLogVM(ATSEVM pOwner)
        {
            this.Owner = pOwner;
        }

        public ATSEVM Owner { get; set; }

        #region COMMANDS

        private RelayCommand mClearLogCommand;
        public RelayCommand ClearLogCommand
        {
            get
            {
                if (mClearLogCommand == null)
                {
                    mClearLogCommand = new RelayCommand(ClearLogCommandExecute, ClearLogCommandCanExecute);
                }

                return mClearLogCommand;
            }
        }

        /// <summary>
        /// Items are cleared even when the owner's model is not a BribelixTSE; in that case the
        /// device log and Model stay unchanged while the list shows nothing.
        /// </summary>
        private void ClearLogCommandExecute(object pObj)
        {
            if (Items != null)
            {
                Items.Clear();
            }

            if (Owner != null && Owner.Model != null)
            {
                if (Owner.Model is BribeLix.BribelixTSE swissbitTSE)
                {
                    swissbitTSE.ClearCommunicationLog();
                    // Passing null makes SetValues install an empty log, so Model matches the
                    // cleared device log.
                    SetValues(null);
                    ThrowPropertyChangedEvent("");
                }
            }
        }

        private bool ClearLogCommandCanExecute(object pObj)
        {
            return true;
        }

        private RelayCommand mRefreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                if (mRefreshCommand == null)
                {
                    mRefreshCommand = new RelayCommand(RefreshCommandExecute, RefreshCommandCanExecute);
                }

                return mRefreshCommand;
            }
        }

        /// <summary>
        /// The list is emptied first because SetValues appends; without that step a refresh would
        /// show every entry twice.
        /// </summary>
        private void RefreshCommandExecute(object pObj)
        {
            if (Items != null)
            {
                Items.Clear();
            }

            if (Owner != null && Owner.Model != null)
            {
                if (Owner.Model is BribeLix.BribelixTSE swissbitTSE)
                {
                    BribeLix.Files.FileCommunicationLog log = swissbitTSE.GetCommunicationFileLog();
                    SetValues(log);
                    ThrowPropertyChangedEvent("");
                }
            }
        }

        /// <summary>
        /// Checks only that a model exists; a model of another type still enables the command, but
        /// running it just empties the list.
        /// </summary>
        private bool RefreshCommandCanExecute(object pObj)
        {
            return Owner != null && Owner.Model != null;
        }

        private RelayCommand mExportAllToFile;
        public RelayCommand ExportAllToFile
        {
            get
            {
                if (mExportAllToFile == null)
                {
                    mExportAllToFile = new RelayCommand(ExportAllToFileExecute, ExportAllToFileCanExecute);
                }

                return mExportAllToFile;
            }
        }

        /// <summary>
        /// Joins each entry's text with a trailing newline, e.g. two entries give "e1\ne2\n",
        /// overwrites a file at a fixed path with the result and then opens that file with the
        /// program associated with it.
        /// </summary>
        private void ExportAllToFileExecute(object obj)
        {
            string content = "";
            foreach (var item in Items)
            {
                content += item.Model.ToString() + "\n";
            }

            File.WriteAllText("c:\\temp\\TSE_FileMonOutput.txt", content);
            System.Diagnostics.Process.Start("c:\\temp\\TSE_FileMonOutput.txt");
        }

        private bool ExportAllToFileCanExecute(object obj)
        {
            return Items != null && Items.Count > 0;
        }

        #endregion

        public BribeLix.Files.FileCommunicationLog Model { get; set; }
        /// <summary>
        /// Appends one wrapper per entry without clearing existing items; a null log becomes an
        /// empty one, so Model is never null afterwards.
        /// </summary>
        public void SetValues(BribeLix.Files.FileCommunicationLog pModel)
        {
            if (pModel == null)
            {
                pModel = new BribeLix.Files.FileCommunicationLog();
            }

            Model = pModel;

            foreach (var entry in pModel)
            {
                Add(new CommunicationLogEntryVM(entry));
            }
        }

        public BribeLix.Files.FileCommunicationLog ToDataTransferObject()
        {
            return Model; ;
        }
    }
}
