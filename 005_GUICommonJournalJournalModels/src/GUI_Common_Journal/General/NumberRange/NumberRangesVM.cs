/*
 * Builds an observable list of NumberRangeVM items from a NumberRanges collection and keeps the
 * collection as Model, which ToDataTransferObject returns unchanged. A clipboard command copies
 * the collection's ToString text. The command is enabled only while Model is non-null, and Execute
 * checks Model again before calling Clipboard.SetText.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System.Windows;

namespace GUI_Common_Journal.General.NumberRange {
    public class NumberRangesVM : ListVM<NumberRangeVM>, IConvertableViewModel<Common_Journal.General.NumberRanges> {
        public NumberRangesVM(Common_Journal.General.NumberRanges pModel) {
            SetValues(pModel);
        }

        #region CopyToClipboardCommand

        private RelayCommand mCopyToClipboardCommand;
        public RelayCommand CopyToClipboardCommand {
            get {
                if (mCopyToClipboardCommand == null) {
                    // Created on first access, so every binding gets the same command instance.
                    mCopyToClipboardCommand = new RelayCommand(CopyToClipboardCommandExecute, CopyToClipboardCommandCanExecute);
                }
                return mCopyToClipboardCommand;
            }
        }

        private void CopyToClipboardCommandExecute(object pObj) {
            if (Model == null) {
                return;
            }

            Clipboard.SetText(Model.ToString());
        }

        private bool CopyToClipboardCommandCanExecute(object pObj) {
            return Model != null;
        }

        #endregion CopyToClipboardCommand
        #region ICONVERTABLE_VIEWMODEL

        public Common_Journal.General.NumberRanges Model { get; set; }
        /// <summary>
        /// Appends one NumberRangeVM per element without clearing existing items, so a second call
        /// adds to the list. A null model adds nothing, but Model becomes null, and that disables
        /// the copy command.
        /// </summary>
        public void SetValues(Common_Journal.General.NumberRanges pModel) {
            Model = pModel;
            if (Model != null) {
                foreach (Common_Journal.General.NumberRange item in Model) {
                    Add(new NumberRangeVM(item));
                }
            }
        }

        public Common_Journal.General.NumberRanges ToDataTransferObject() {
            return Model;
        }
        #endregion ICONVERTABLE_VIEWMODE
    }
}
