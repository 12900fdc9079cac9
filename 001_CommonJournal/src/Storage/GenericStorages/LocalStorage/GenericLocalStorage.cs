/*
 * A storage medium backed by a local folder. Setting Path also sets the medium's Name, and GetAll
 * loads every journal under that folder while passing the loader's status changes on.
 */
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Storage.General;

namespace Common_Journal.Storage.GenericStorages.LocalStorage
{
    /// <summary>
    /// A folder of the local file system; its journals are loaded recursively.
    /// </summary>
    public class GenericLocalStorage : AStorage
    {
        private string mPath;

        public GenericLocalStorage() : this(StorageType.LocalDirectory)
        {
        }

        protected GenericLocalStorage(StorageType pType) : base(pType)
        {
        }

        public string Path
        {
            get { return mPath; }
            set
            {
                mPath = value;
                // Name follows Path, so the medium is shown as its folder.
                Name = value;
            }
        }

        public void SetPath(string pPath)
        {
            Path = pPath;
        }

        public override AJournalDataModelList GetAll()
        {
            var loader = new GeneralJournalLoader();
            // The handler goes onto a new loader on each call, so repeated loads never share
            // subscriptions.
            loader.StatusChanged += RelayStatus;
            // Uses whatever Path was set last. The true argument asks for subfolders as well.
            return loader.LoadFromDirectory(Path, true);
        }
    }
}
