/*
 * Internal view model exposing the firmware file path as a bindable string: SetValues takes it
 * from the model's FileInfo, edits raise change notifications, and ToDataTransferObject turns the
 * path back into a FileInfo on the stored model.
 */
using System.IO;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate
{
    class FirmwareUpdateParameterVM : ACommandParameterVM, IConvertableViewModel<FirmwareUpdateParameter>
    {
        public FirmwareUpdateParameterVM(FirmwareUpdateParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public override void Clear()
        {
        }

        private string mSelectedFile;
        public string SelectedFile
        {
            get
            {
                return mSelectedFile;
            }
            set
            {
                mSelectedFile = value;
                ThrowPropertyChangedEvent(nameof(SelectedFile));
            }
        }

        public FirmwareUpdateParameter Model { get; set; }


        public void SetValues(FirmwareUpdateParameter pModel)
        {
            if (pModel == null)
            {
                pModel = new FirmwareUpdateParameter();
            }
            Model = pModel;
            // SelectedFile is filled from the model; ToDataTransferObject writes it back.
            if (Model.FileInfo != null)
            {
                // Only reached when FileInfo is set; otherwise SelectedFile keeps its previous
                // value, which is null on first construction.
                SelectedFile = Model.FileInfo.FullName;
            }
        }

        /// <summary>
        /// Returns the stored model with the selected file, creating an empty one if Model was cleared to null.
        /// </summary>
        public FirmwareUpdateParameter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new FirmwareUpdateParameter();
            }
            // A null or empty path leaves Model.FileInfo as it was, so an earlier file is kept
            // rather than cleared.
            if (!string.IsNullOrEmpty(SelectedFile))
            {
                // FileInfo only wraps the path; the file need not exist, and a relative path is
                // resolved against the current directory.
                Model.FileInfo = new FileInfo(SelectedFile);
            }
            return Model;
        }
    }
}
