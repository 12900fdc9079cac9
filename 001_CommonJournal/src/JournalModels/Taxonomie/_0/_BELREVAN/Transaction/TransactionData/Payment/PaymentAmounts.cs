/*
 * List of PaymentAmount entries with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Payment
{
	public class PaymentAmounts: List<PaymentAmount>
	{
	}
}
