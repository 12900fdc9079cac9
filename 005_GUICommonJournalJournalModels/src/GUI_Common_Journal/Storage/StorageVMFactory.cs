/*
 * Maps storage models to their view models and back, with one view model class for each kind of
 * medium, and builds StorageListVM instances from the storages StorageFactory reports. Both
 * directions check types in the same order and throw NotSupportedException for anything else.
 */
using System;
using Common_Journal.General;
using Common_Journal.Storage;
using Common_Journal.Storage.GenericStorages.Cloud.GoogleDrive;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using Common_Journal.Storage.TSE;
using Common_Journal.Storage.General;
using GUI_Common_Journal.Storage.Cloud.GoogleDrive;
using GUI_Common_Journal.Storage.LocalFileSystem.GenericLocalStorage;
using GUI_Common_Journal.Storage.LocalFileSystem.RemovableDrive;
using GUI_Common_Journal.Storage.TSE;

namespace GUI_Common_Journal.Storage
{
    public class StorageVMFactory : SingletonBase<StorageVMFactory>
    {
        /// <summary>
        /// The checks run in order and the first match wins, so a model matching more than one
        /// check gets the earlier view model; a null model matches none and throws
        /// NotSupportedException.
        /// </summary>
        public AStorageVM ToVM(AStorage pModel)
        {
            if (pModel is GoogleDriveService)
            {
                return new GoogleDriveStorageVM(pModel as GoogleDriveService);
            }
            if (pModel is SwissbitStorage)
            {
                return new SwissbitStorageVM(pModel as SwissbitStorage);
            }
            if (pModel is RemovableLocalStorage)
            {
                return new RemovableDriveStorageVM(pModel as RemovableLocalStorage);
            }
            if (pModel is GenericLocalStorage)
            {
                return new GenericLocalStorageVM(pModel as GenericLocalStorage);
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts back each view model that ToVM builds, in the same order. Any other view model
        /// throws NotSupportedException.
        /// </summary>
        public AStorage ToModel(AStorageVM pVM)
        {
            if (pVM is GoogleDriveStorageVM)
            {
                return (pVM as GoogleDriveStorageVM).ToDataTransferObject();
            }
            if (pVM is SwissbitStorageVM)
            {
                return (pVM as SwissbitStorageVM).ToDataTransferObject();
            }
            if (pVM is RemovableDriveStorageVM)
            {
                return (pVM as RemovableDriveStorageVM).ToDataTransferObject();
            }
            if (pVM is GenericLocalStorageVM)
            {
                return (pVM as GenericLocalStorageVM).ToDataTransferObject();
            }
            throw new NotSupportedException();
        }

        public StorageListVM GetAll()
        {
            // Every storage reported by StorageFactory, unfiltered.
            return new StorageListVM(StorageFactory.Instance.GetAll());
        }

        /// <summary>
        /// Example: with storages of two types and pType set to one of them, only that type's
        /// storages reach the list. StorageType.All skips filtering, and a null list from
        /// StorageFactory gives an empty list for a specific type.
        /// </summary>
        public StorageListVM GetAll(StorageType pType)
        {
            StorageList all = StorageFactory.Instance.GetAll();
            if (pType == StorageType.All)
            {
                return new StorageListVM(all);
            }
            StorageList res = new StorageList();
            if (all != null)
            {
                foreach (AStorage storage in all)
                {
                    if (storage != null && storage.StorageType == pType)
                    {
                        res.Add(storage);
                    }
                }
            }
            return new StorageListVM(res);
        }

           
    }
}
