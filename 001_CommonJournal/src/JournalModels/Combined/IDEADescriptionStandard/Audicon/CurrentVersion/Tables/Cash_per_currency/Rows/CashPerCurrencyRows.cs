/*
 * Plain list of cash-per-currency rows, with no behavior beyond List.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency.Rows
{
    public class CashPerCurrencyRows : List<CashPerCurrencyRow>
    { }
}
