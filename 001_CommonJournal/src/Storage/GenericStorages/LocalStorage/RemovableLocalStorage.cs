using Common_Journal.Storage.General;

namespace Common_Journal.Storage.GenericStorages.LocalStorage
{
    /// <summary>
    /// A removable volume (USB stick, SD card, TSE); Path is its root folder.
    /// </summary>
    public class RemovableLocalStorage : GenericLocalStorage
    {
        public RemovableLocalStorage() : base(StorageType.RemoveableVolume)
        {
        }

        public RemovableLocalStorage(string pRootPath) : this()
        {
            Path = pRootPath;
        }
    }
}
