using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.SecurityReceipt
{
    /// <summary>
    /// Class model of a SecurityInvoice
    /// </summary>
    public class SecurityInvoice : DirectRegistrationReceipt
    {
    }
}
