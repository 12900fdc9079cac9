/*
 * Declares a payment type class with no members.
 */
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Payment
{
    public class PaymentType
    {
    }
}
