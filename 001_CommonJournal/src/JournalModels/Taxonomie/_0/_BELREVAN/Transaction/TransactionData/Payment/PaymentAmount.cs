/*
 * Pairs a payment type with the ISO currency code it was paid in.
 */
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Payment
{
	public class PaymentAmount
	{
		public PaymentType PaymentType { get; set; }
		public CurrencyCode CurrencyCode { get; set; }		
	}
}
