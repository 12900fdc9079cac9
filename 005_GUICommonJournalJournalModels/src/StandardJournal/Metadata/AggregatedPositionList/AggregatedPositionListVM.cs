/*
 * Position list view model for aggregated positions; it adds nothing to ReceiptPositionListVM and
 * behaves exactly like it.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Metadata.AggregatedPositionList
{
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position;

    public class AggregatedPositionListVM: ReceiptPositionListVM
    {
        #region Constructors

        /// <summary>
        /// Passes the DTO and owner unchanged to the base constructor, which wraps each non-null
        /// position and sets the total.
        /// </summary>
        public AggregatedPositionListVM(RegistrationReceiptPositionList pDto, ARegistrationReceiptWithPositionsVM pOwner)
            : base(pDto, pOwner)
        {
        }

        #endregion
    }
}
