/*
 * Payment type class with only a parameterless constructor and no data.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Payment
{
	public class PaymentType
	{
		public PaymentType()
		{
		}
	}
}
