/*
 * A class with no members, in the transaction payment namespace.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Payment
{
    public class PaymentType
    {
    }
}
