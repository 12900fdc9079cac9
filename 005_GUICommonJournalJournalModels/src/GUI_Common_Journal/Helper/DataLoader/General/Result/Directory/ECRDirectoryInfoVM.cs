/*
 * Wraps one ECRDirectoryInfo for display. It offers a file size string built on first read, a
 * notifying test-results text that is set from outside, and the root directory path. SetValues
 * accepts null, but FileSizeAsString and GetPath read through Model without checks and need it
 * set.
 */
using GUI_Common_Journal.Common;
using DirModel = Common_Journal.Helper.JournalFileSearcher;
using System;
using Common_Journal.Helper.JournalFileSearcher;

namespace GUI_Common_Journal.Helper.DataLoader.General.Result.Directory {
    public class ECRDirectoryInfoVM : ABaseVM, IConvertableViewModel<DirModel.ECRDirectoryInfo> {
        public ECRDirectoryInfoVM(DirModel.ECRDirectoryInfo pModel) {
            SetValues(pModel);
        }

        public DirModel.ECRDirectoryInfo Model { get; set; }


        #region FileSizeAsString

        private String mFileSizeAsString;
        public String FileSizeAsString {
            get {
                if (String.IsNullOrEmpty(mFileSizeAsString)) {
                    // Total bytes divided by 1024 with a " KB" suffix. The text is cached and
                    // never raises a change notification.
                    mFileSizeAsString = (Model.TotalFileSizeByte/1024).ToString()+" KB";
                }
                return mFileSizeAsString;
            }
        }

        #endregion FileSizeAsString

        #region TestResultsAsString
        private String mTestResultsAsString;
        public String TestResultsAsString {
            get { return mTestResultsAsString; }
            set {
                mTestResultsAsString = value;
                ThrowPropertyChangedEvent("TestResultsAsString");
            }
        }
        #endregion TestResultsAsString

        public void SetValues(DirModel.ECRDirectoryInfo pModel) {
            Model = pModel;
        }

        public DirModel.ECRDirectoryInfo ToDataTransferObject() {
            return Model;
        }

        public String GetPath() {
            // Requires Model and its RootDir to be non-null.
            return Model.RootDir.FullName;
        }
    }
}
