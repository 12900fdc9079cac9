using Common_Journal.JournalModels.General.DataModel;

namespace GUI_Common_Journal.Storage.LocalFileSystem.GenericLocalStorage
{
    public partial class GenericLocalStorageVM
    {
        /// <summary>
        /// Loads the journals of the selected folder and hands on the first one; null when the
        /// folder holds none.
        /// </summary>
        private AJournalDataModel LoadData()
        {
            AJournalDataModelList all = Model?.GetAll();
            return all != null && all.Count > 0 ? all[0] : null;
        }
    }
}
