/*
 * Class without members, used as the type of PaymentAmount.PaymentType.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Payment
{
    public class PaymentType
    {
    }
}
