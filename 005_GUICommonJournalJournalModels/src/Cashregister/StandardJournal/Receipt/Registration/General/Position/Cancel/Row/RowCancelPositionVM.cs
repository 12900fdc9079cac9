/*
 * View model for a cancel position on a single row, whose displayed caption is taken from the
 * wrapped model's own position text.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel.Row
{
    public class RowCancelPositionVM : ACancelPositionVM, IConvertableViewModel<RowCancelPosition>
    {
        public RowCancelPositionVM(RowCancelPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Must follow SetValues because it reads Model, which is null until SetValues has
            // stored it; a null model would throw here.
            SetCaption(Model.PositionText);
        }

        public RowCancelPosition Model { get; set; }

        public void SetValues(RowCancelPosition pModel)
        {
            Model = pModel;
        }

        public RowCancelPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
