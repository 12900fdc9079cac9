/*
 * Concrete registration receipt that declares no members; only its type sets it apart from
 * ARegistrationReceipt.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.BottleReturn
{
    public class BottleReturnReceipt : ARegistrationReceipt
    {
        public BottleReturnReceipt() { }
    }
}
