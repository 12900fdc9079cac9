/*
 * Abstract registration receipt subtype that declares no members of its own beyond
 * ARegistrationReceipt.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
    public abstract class NonTaxableReceipt : ARegistrationReceipt
    {
        protected NonTaxableReceipt()
        {
        }
    }
}
