/*
 * Adds nothing to ReceiptPositionListVM: it gives aggregated position lists their own view model
 * type and passes the position list and owning receipt view model straight to the base
 * constructor.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Metadata.AggregatedPositionList
{
    public class AggregatedPositionListVM : ReceiptPositionListVM
    {
        public AggregatedPositionListVM(RegistrationReceiptPositionList pDto, ARegistrationReceiptWithPositionsVM pOwner)
            : base(pDto, pOwner)
        { }
    }
}
