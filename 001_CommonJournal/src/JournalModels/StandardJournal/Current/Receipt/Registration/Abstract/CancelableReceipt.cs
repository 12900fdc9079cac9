/*
 * Adds a Canceled flag to registration receipts for subclasses to inherit.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
  [Serializable]
  public abstract class CancelableReceipt : ARegistrationReceipt
  {
    public bool Canceled { get; set; }
  }
}
