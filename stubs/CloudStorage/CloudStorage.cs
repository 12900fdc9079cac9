// Stand-in for the Google Drive cloud storage: the sign-in service is not rebuilt. Setup always
// refuses, so the storage is never set up and holds no journals.
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Storage.General;

namespace Common_Journal.Storage.GenericStorages.Cloud
{
    /// <summary>
    /// A storage reached through an online account: it must be set up (signed in) before use.
    /// </summary>
    public abstract class ACloudStorage : AStorage
    {
        protected ACloudStorage(string pName) : base(StorageType.Cloud)
        {
            Name = pName;
        }

        /// <summary>
        /// Signs in; true when the storage is set up afterwards.
        /// </summary>
        public abstract bool Setup();

        public abstract bool IsSetup();

        public abstract void Disconnect();

        /// <summary>
        /// A storage that is not set up holds nothing.
        /// </summary>
        public override AJournalDataModelList GetAll()
        {
            return IsSetup() ? LoadAll() : new AJournalDataModelList();
        }

        protected abstract AJournalDataModelList LoadAll();
    }
}

namespace Common_Journal.Storage.GenericStorages.Cloud.GoogleDrive
{
    /// <summary>
    /// Stand-in for the Google Drive service: signing in always fails here.
    /// </summary>
    public class GoogleDriveService : ACloudStorage
    {
        public GoogleDriveService() : base("Google Drive")
        {
        }

        public override bool Setup()
        {
            return false;
        }

        public override bool IsSetup()
        {
            return false;
        }

        public override void Disconnect()
        {
        }

        protected override AJournalDataModelList LoadAll()
        {
            return new AJournalDataModelList();
        }
    }
}
