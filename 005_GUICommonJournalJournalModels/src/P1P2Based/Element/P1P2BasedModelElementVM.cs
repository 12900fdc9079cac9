using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.P1P2Based.Element.List;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Element
{
    /// <summary>
    /// One journal file of a P1/P2 based journal: its name, size and checksum.
    /// </summary>
    public class P1P2BasedModelElementVM : ABaseVM, IConvertableViewModel<P1P2BasedFile>
    {
        public P1P2BasedModelElementVM(P1P2BasedFile pModel, P1P2BasedElementListVM pOwner)
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        public P1P2BasedElementListVM Owner { get; set; }

        public P1P2BasedFile Model { get; set; }

        public string FileName => Model?.FileInfo?.Name;

        /// <summary>
        /// 0 without file info, so GetFileSize is only called when a file is present.
        /// </summary>
        public long FileSize => Model?.FileInfo == null ? 0 : Model.GetFileSize();

        public string CheckSum => Model?.CheckSum;

        public void SetValues(P1P2BasedFile pModel)
        {
            Model = pModel;
            // Reads FileName through Model, so Model must be set first.
            Caption = FileName;
        }

        public P1P2BasedFile ToDataTransferObject()
        {
            return Model;
        }
    }
}
