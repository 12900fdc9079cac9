/*
 * Wraps an ECRDirectoryInfoList in a list of ECRDirectoryInfoVM items, one per directory entry.
 * The list itself is kept as Model and returned by ToDataTransferObject.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.Helper.JournalFileSearcher;

namespace GUI_Common_Journal.Helper.DataLoader.General.Result.Directory {
    public class ECRDirectoryInfoListVM : ListVM<ECRDirectoryInfoVM>, IConvertableViewModel<ECRDirectoryInfoList> {
        public ECRDirectoryInfoListVM(ECRDirectoryInfoList pModel) {
            SetValues(pModel);
        }

        public ECRDirectoryInfoList Model { get; set; }

        /// <summary>
        /// Appends to Items without clearing it; a null model adds nothing.
        /// </summary>
        public void SetValues(ECRDirectoryInfoList pModel) {
            Model = pModel;
            if (Model != null) {
                foreach (ECRDirectoryInfo lDirInfo in Model) {
                    Items.Add(new ECRDirectoryInfoVM(lDirInfo));
                }
            }
        }

        public ECRDirectoryInfoList ToDataTransferObject() {
            return Model;
        }
    }
}
