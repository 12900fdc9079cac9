/*
 * Binds a GoogleDriveService model to the cloud storage view model and marks it fetchable as soon
 * as it is built. Its Model property hides the base one and is filled by SetValues in the
 * constructor.
 */
using Common_Journal.Storage.GenericStorages.Cloud;
using Common_Journal.Storage.GenericStorages.Cloud.GoogleDrive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.Storage.Cloud.GoogleDrive
{
    public class GoogleDriveStorageVM: ACloudStorageVM, IConvertableViewModel<GoogleDriveService>
    {
        public GoogleDriveStorageVM(GoogleDriveService pModel) : base(pModel)
        {
            SetValues(pModel);
            DataCanbeFetched = true;
        }

        public GoogleDriveService Model { get; set; }

        public void SetValues(GoogleDriveService pModel)
        {
            Model = pModel;
        }

        public GoogleDriveService ToDataTransferObject()
        {
            return Model;
        }
    }
}
