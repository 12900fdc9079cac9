/*
 * Typed List of CashPerCurrencyRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency
{
    public class CashPerCurrencyRows : List<CashPerCurrencyRow>
    {

    }
}
