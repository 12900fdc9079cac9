/*
 * A subtotal amount line that keeps the positions it sums, plus a partial-receipt subtype with no
 * extra members. GetTotalAmount leaves both out unless its subtotal flag is set.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal
{
    public class SubTotalPosition : ARegistrationReceiptAmountPosition
    {
        public RegistrationReceiptPositionList SummedPositions { get; set; }

        /// <summary>
        /// Uses the exact-type match, so only positions whose runtime type is ATaxablePosition
        /// itself are counted, not its subclasses.
        /// </summary>
        public decimal GetTaxablePositionCount()
        {
            var positions = SummedPositions.GetPositionsByType(typeof (ATaxablePosition));
            return positions.Count;
        }
    }

    public class PartialReceiptPosition : SubTotalPosition
    {
        
    }
}
