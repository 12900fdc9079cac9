/*
 * Adds a payment to receipts with positions. ToString appends the payment text after the positions
 * and total, and AnyPaymentDone is true only when a payment exists with at least one element.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
  [Serializable]
  public abstract class PayableReceipt: RegistrationReceiptWithPositions
  {
    public ReceiptPayment ReceiptPayment { get; set; }

    public override string ToString()
    {
      string result = base.ToString();
      if (ReceiptPayment != null)
      {
        result += ReceiptPayment;
      }
      return result;
    }

    public bool AnyPaymentDone()
    {
      return ReceiptPayment != null && ReceiptPayment.Elements != null && ReceiptPayment.Elements.Count > 0;
    }
  }
}
