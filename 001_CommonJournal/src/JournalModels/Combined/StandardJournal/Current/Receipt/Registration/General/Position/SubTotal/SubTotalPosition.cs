/*
 * An amount position that carries the positions it sums. RegistrationReceiptPositionList leaves it
 * out of GetTotalAmount unless asked.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal
{
    public class SubTotalPosition : ARegistrationReceiptAmountPosition
    {
        public RegistrationReceiptPositionList SummedPositions { get; set; }

        /// <summary>
        /// SummedPositions must not be null when this is called.
        /// </summary>
        public decimal GetTaxablePositionCount()
        {
            return SummedPositions.GetPositionsByType(typeof(ATaxablePosition)).Count;
        }
    }
}
