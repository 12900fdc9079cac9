/*
 * Adds an amount to a receipt position. The copy constructor carries the amount over, RoundAmount
 * rounds it in place on request, and ToString appends it to the base text.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position
{
    /// <summary>
    /// This class describes a item in a Registration Receipt that carries an amount.
    /// </summary>
    [Serializable]
    public abstract class ARegistrationReceiptAmountPosition : ARegistrationReceiptPosition
    {
        /// <summary>
        /// pModel must not be null; the base constructor receives it first.
        /// </summary>
        protected ARegistrationReceiptAmountPosition(ARegistrationReceiptAmountPosition pModel) : base(pModel)
        {
            this.Amount = pModel.Amount;
        }

        protected ARegistrationReceiptAmountPosition() : base()
        {
        }

        public decimal Amount { get; set; }

        /// <summary>
        /// Defaults to two places with midpoint away from zero: 2.345 becomes 2.35, where to-even
        /// rounding would give 2.34.
        /// </summary>
        protected void RoundAmount(int pPrecession = 2, MidpointRounding pRoundingMode = MidpointRounding.AwayFromZero)
        {
            this.Amount = Math.Round(Amount, pPrecession, pRoundingMode);
        }

        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += " " + "Amount: " +
                      this.Amount + " \n\r";
            return retVal;
        }
    }
}
