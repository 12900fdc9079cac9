/*
 * Holds a view model for each storage in the model, built by StorageVMFactory, and relays their
 * scan events to the screen as one list. SetValues rebuilds the items, hooks each one's
 * ScanningStarted and ScanDataCompleted, selects the first item and switches between the drive
 * selection and the no-drive message. While a storage scans, the list is disabled. Each completion
 * re-enables it and raises ScanningComplete, and it also raises SingeResultAvailable when that
 * storage found items. Helpers look up storages by StorageType or by being a Swissbit TSE, and
 * SetDataModelsExclusive hands one filter to all items.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Storage;
using Common_Journal.Storage.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.General.Model.List;
using GUI_Common_Journal.Storage.TSE;

namespace GUI_Common_Journal.Storage
{
    public class StorageListVM : ListVM<AStorageVM>, IConvertableViewModel<StorageList>
    {
        public StorageListVM(StorageList pModel)
        {
            SetValues(pModel);
        }

        private System.Windows.Visibility mNoDriveMessageVisibility;
        private System.Windows.Visibility mDriveSelectionVisibility;

        public System.Windows.Visibility DriveSelectionVisibility
        {
            get { return mDriveSelectionVisibility; }
            set
            {
                mDriveSelectionVisibility = value;
                ThrowPropertyChangedEvent("DriveSelectionVisibility");
            }
        }

        public System.Windows.Visibility NoDriveMessageVisibility
        {
            get { return mNoDriveMessageVisibility; }
            set
            {
                mNoDriveMessageVisibility = value;
                ThrowPropertyChangedEvent("NoDriveMessageVisibility");
            }
        }

        public StorageList Model { get; set; }

        public void SetValues(StorageList pModel)
        {
            Model = pModel;

            // Existing items and selection are dropped first, so calling SetValues again rebuilds
            // the list instead of appending to it.
            Items = null;
            SelectedItem = null;

            if (pModel != null)
            {
                foreach (AStorage pStorage in pModel)
                {

                    if (pStorage != null)
                    {
                        // ToVM throws NotSupportedException for a storage kind it does not map,
                        // which ends SetValues with that exception.
                        AStorageVM vm = StorageVMFactory.Instance.ToVM(pStorage);
                        if (vm != null)
                        {
                            vm.ScanDataCompleted += StorageScanCompleteHandler;
                            vm.ScanningStarted += StorageScanStartedHandler;
                            Add(vm);
                        }
                    }
                }
            }

            // Runs even for a null or empty model, before the visibilities are derived from the
            // final Items.
            SelectFirstItem();

            SetVisibilities();
        }

        public StorageList ToDataTransferObject()
        {
            // A null Items gives an empty StorageList rather than null.
            StorageList storageList = new StorageList();

            if (Items == null)
            {
                return storageList;
            }

            foreach (AStorageVM item in Items)
            {
                // ToModel throws for a kind of medium that ToVM does not build.
                AStorage storage = StorageVMFactory.Instance.ToModel(item);
                storageList.Add(storage);
            }
            return storageList;
        }

        /// <summary>
        /// Each storage starts its own scan and reports back through the handlers wired in
        /// SetValues, so with several storages ScanningComplete is raised once per storage.
        /// </summary>
        public void ScanAllStorages()
        {
            if (Items == null)
            {
                return;
            }

            foreach (AStorageVM item in Items)
            {
                if (item != null)
                {
                    item.ScanData();
                }
            }
        }

        /// <summary>
        /// True as soon as one storage of the given type is found; false for null or empty Items.
        /// </summary>
        public bool StorageTypeExists(StorageType pRemovableDrive)
        {
            if (Items != null)
            {
                foreach (AStorageVM item in Items)
                {
                    if (item != null && item.Model != null && item.Model.StorageType == pRemovableDrive)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Selects the first storage of the given type in list order; with no match the current
        /// selection stays as it is.
        /// </summary>
        public void SelectStorageByTypeFirst(StorageType pRemovableDrive)
        {
            if (Items != null)
            {
                foreach (AStorageVM item in Items)
                {
                    if (item != null && item.Model != null && item.Model.StorageType == pRemovableDrive)
                    {
                        SelectedItem = item;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Example: an empty Items shows the no-drive message and disables the list, while one or
        /// more items, or a null Items, show the drive selection and enable it.
        /// </summary>
        private void SetVisibilities()
        {
            if (Items != null && Items.Count < 1)
            {
                DriveSelectionVisibility = System.Windows.Visibility.Collapsed;
                NoDriveMessageVisibility = System.Windows.Visibility.Visible;
                IsEnabled = false;
            }
            else
            {
                DriveSelectionVisibility = System.Windows.Visibility.Visible;
                NoDriveMessageVisibility = System.Windows.Visibility.Collapsed;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Every item gets the same list instance, so later edits to pModelsSupported also change
        /// their filtering; it applies from each storage's next completed scan.
        /// </summary>
        public void SetDataModelsExclusive(List<FiscalDataModel> pModelsSupported)
        {
            if (Items == null)
            {
                return;
            }

            foreach (AStorageVM item in Items)
            {
                item.Filter = pModelsSupported;
            }
        }

        private void StorageScanStartedHandler(object pSender, AStorageVM.ScanStartedEventArgs pArgs)
        {
            // Disables the whole list while a storage scans, then passes the start on with this
            // list as sender.
            SetDisabled();
            OnScanningStarted(this, null);
        }

        private void StorageScanCompleteHandler(object pSender, AStorageVM.ScanDataCompletedEventArgs pArgs)
        {
            // Only a result with at least one item is forwarded, tagged with the storage that
            // produced it; an empty or failed scan raises just ScanningComplete.
            if (pArgs != null && pArgs.Result != null && pArgs.Result.Items != null && pArgs.Result.Items.Count > 0)
            {
                OnSingeResultAvailable(this, new SingleResultAvailableEventArgs(pArgs.Result, pSender as AStorageVM));
            }
            // Re-enabled through ScanDataCompleted, which a failed scan raises as well, without a
            // result.
            SetEnabled(true);
            // ScanningComplete carries null arguments and fires for each storage that finishes, so
            // with several scans running it fires before the others are done.
            OnScanningComplete(this, null);
        }

        public delegate void ScanningCompleteEvent(object pSender, ScanningCompleteEventArgs pArgs);
        public event ScanningCompleteEvent ScanningComplete;
        protected virtual void OnScanningComplete(object pSender, ScanningCompleteEventArgs pArgs)
        {
            if (ScanningComplete != null)
            {
                ScanningComplete(pSender, pArgs);
            }
        }
        public class ScanningCompleteEventArgs
        {
            public ScanningCompleteEventArgs()
            {

            }
        }

        public delegate void ScanningStartedEvent(object pSender, ScanningStartedEventArgs pArgs);
        public event ScanningStartedEvent ScanningStarted;
        protected virtual void OnScanningStarted(object pSender, ScanningStartedEventArgs pArgs)
        {
            if (ScanningStarted != null)
            {
                ScanningStarted(pSender, pArgs);
            }
        }
        public class ScanningStartedEventArgs
        {
            public ScanningStartedEventArgs()
            {
            }
        }

        public delegate void SingleResultAvailableEvent(object pSender, SingleResultAvailableEventArgs pArgs);
        public event SingleResultAvailableEvent SingeResultAvailable;
        protected virtual void OnSingeResultAvailable(object pSender, SingleResultAvailableEventArgs pArgs)
        {
            if (SingeResultAvailable != null)
            {
                SingeResultAvailable(pSender, pArgs);
            }
        }

        public class SingleResultAvailableEventArgs
        {
            public SingleResultAvailableEventArgs(AJournalDataModelListVM pData, AStorageVM pDevice)
            {
                Data = pData;
                Storage = pDevice;
            }

            public AJournalDataModelListVM Data { get; set; }
            public AStorageVM Storage { get; set; }
        }

        /// <summary>
        /// Selects the first SwissbitStorageVM in list order; without one the selection is
        /// unchanged.
        /// </summary>
        public void AutoSelectTSEDrive()
        {
            if (Items != null)
            {
                foreach (AStorageVM item in Items)
                {
                    if (item is SwissbitStorageVM)
                    {
                        SelectedItem = item;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// True when any item is a SwissbitStorageVM; false for null or empty Items.
        /// </summary>
        public bool AnyTSEExist()
        {
            if (Items != null)
            {
                foreach (AStorageVM item in Items)
                {
                    if (item is SwissbitStorageVM)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
