/*
 * Wraps one communication log entry, exposing its content bytes as a ByteListVM and offering a
 * command that copies the entry's text form to the clipboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CytaNex.IF;
using BribeLix.Files;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.SpecificTSE.Swissbit.FileMonitor
{
    public class CommunicationLogEntryVM : ABaseVM, IConvertableViewModel<CommunicationLogEntry>
    {
        private ByteListVM mContent;
        public CommunicationLogEntryVM(CommunicationLogEntry pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Created from Model.Content on first read and then cached, so Model must be set before
        /// the content is first shown.
        /// </summary>
        public ByteListVM Content
        {
            get
            {
                if (mContent == null)
                {
                    mContent = new ByteListVM(Model.Content);
                }

                return mContent;
            }
            set
            {
                mContent = value;
                ThrowPropertyChangedEvent(nameof(Content));
            }
        }

        #region COMMANDS

        private RelayCommand mCopyCommand;
        public RelayCommand CopyCommand
        {
            get
            {
                if (mCopyCommand == null)
                {
                    mCopyCommand = new RelayCommand(CopyCommandExecute, CopyCommandCanExecute);
                }

                return mCopyCommand;
            }
        }

        private void CopyCommandExecute(object obj)
        {
            ToClipboard();
        }

        /// <summary>
        /// Always enabled; the copy works from whatever Model holds when it runs.
        /// </summary>
        private bool CopyCommandCanExecute(object obj)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Replaces the clipboard text with the entry's ToString, which needs a non-null Model.
        /// </summary>
        private void ToClipboard()
        {
            System.Windows.Clipboard.SetText(ToDataTransferObject().ToString());
        }

        public CommunicationLogEntry Model { get; set; }
        /// <summary>
        /// Stores the model as given, with no null substitution, and leaves any cached Content
        /// wrapper in place.
        /// </summary>
        public void SetValues(CommunicationLogEntry pModel)
        {
            Model = pModel;
        }

        public CommunicationLogEntry ToDataTransferObject()
        {
            return Model; ;
        }
    }
}
