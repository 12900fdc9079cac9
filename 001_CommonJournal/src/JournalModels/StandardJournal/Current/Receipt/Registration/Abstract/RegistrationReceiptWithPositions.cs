/*
 * Adds a position list to cancelable receipts and renders it in ToString: each non-null position
 * goes on its own line, followed by a TOTAL line in the current culture's currency format ("C").
 * Without positions only a newline is appended.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
  [Serializable]
  public abstract class RegistrationReceiptWithPositions : CancelableReceipt
  {
    public RegistrationReceiptPositionList Positions { get; set; }

    public override string ToString()
    {
      string result = base.ToString();

      if (Positions != null)
      {
        foreach (var position in Positions)
        {
          if (position != null)
          {
            result += position + "\n";
          }
        }
        result += "\n TOTAL: " + Positions.GetTotalAmount().ToString("C");
      }
      result += "\n";
      return result;
    }
  }
}
