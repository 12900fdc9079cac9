/*
 * List of this namespace's CurrencyAmount entries that adds no members.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CashamountByCurrency
{
    public class CashAmountsByCurrency : List<CurrencyAmount>
    {
    }
}
