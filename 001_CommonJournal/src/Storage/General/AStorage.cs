using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.Storage.General
{
    /// <summary>
    /// A medium that journals and security data are loaded from.
    /// </summary>
    public abstract class AStorage : AStatusReportingComponent
    {
        public string Name { get; set; }

        public StorageType StorageType { get; protected set; }

        protected AStorage(StorageType pType)
        {
            StorageType = pType;
        }

        /// <summary>
        /// Loads every data model the medium holds.
        /// </summary>
        public abstract AJournalDataModelList GetAll();

        protected void RelayStatus(object pSender, StatusChangedEventArgs pArgs)
        {
            OnStatusChanged(this, pArgs, false);
        }

        public override string ToString()
        {
            return Name + " (" + StorageType + ")";
        }
    }
}
