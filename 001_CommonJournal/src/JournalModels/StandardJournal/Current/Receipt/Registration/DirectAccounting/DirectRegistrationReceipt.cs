/*
 * Declares a taxable receipt type that adds no members of its own and inherits positions, payment
 * and taxes unchanged.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting
{
  public class DirectRegistrationReceipt : TaxableReceipt
  {

  }
}
