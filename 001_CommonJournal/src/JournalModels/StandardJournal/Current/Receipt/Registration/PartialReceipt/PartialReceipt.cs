/*
 * Direct registration receipt that also records which Part it is out of TotalParts.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt
{
  public class PartialReceipt : DirectRegistrationReceipt
  {
    public int Part { get; set; }
    public int TotalParts { get; set; }
  }
}
