/*
 * Base for positions carrying a decimal Amount: the copy constructor copies the base fields and
 * then Amount. RoundAmount rounds in place, by default to two places with midpoints away from
 * zero, so 2.345 becomes 2.35.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position
{
  [Serializable]
  public abstract class ARegistrationReceiptAmountPosition : ARegistrationReceiptPosition
  {
    protected ARegistrationReceiptAmountPosition(ARegistrationReceiptAmountPosition pModel)
      : base(pModel)
    {
      Amount = pModel.Amount;
    }

    protected ARegistrationReceiptAmountPosition()
    {
    }

    public decimal Amount { get; set; }

    protected void RoundAmount(int pPrecession = 2, MidpointRounding pRoundingMode = MidpointRounding.AwayFromZero)
    {
      Amount = Math.Round(Amount, pPrecession, pRoundingMode);
    }

    public override string ToString()
    {
      string result = base.ToString() + " ";
      result += "Amount: " + Amount + " \n\r";
      return result;
    }
  }
}
