/*
 * Wraps one receipt row model for display and keeps a back-reference to the row list that created
 * it. The same model object goes to the base row view model and is returned unchanged by
 * ToDataTransferObject.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt.Rows
{
    public class ReceiptRowVM : AMDIDEATableRowVM, IConvertableViewModel<ReceiptRow>
    {
        public ReceiptRowVM(ReceiptRow pModel, ReceiptRowListVM pOwner) : base(pModel)
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        public ReceiptRowListVM Owner { get; set; }

        public ReceiptRow Model { get; set; }

        public void SetValues(ReceiptRow pModel)
        {
            Model = pModel;
        }

        public ReceiptRow ToDataTransferObject()
        {
            return Model;
        }
    }
}
