/*
 * Pairs one journal data view model with the storage view model it came from; both properties
 * raise change notifications. LoaderResultListVM passes null as the origin wherever it constructs
 * one.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.Storage;

namespace GUI_Common_Journal.Helper.DataLoader.General.Result {
    public class LoaderResultVM : ABaseVM {
        public LoaderResultVM(AJournalDataModelVM pData,AStorageVM pOrigin) {
            Data = pData;
            Origin = pOrigin;
        }

        private AStorageVM mOrigin;
        public AStorageVM Origin {
            get { return mOrigin; }
            set {
                mOrigin = value;
                ThrowPropertyChangedEvent("Origin");
            }
        }

        private AJournalDataModelVM mData;
        public AJournalDataModelVM Data {
            get { return mData; }
            set {
                mData = value;
                ThrowPropertyChangedEvent("Data");
            }
        }
    }
}
