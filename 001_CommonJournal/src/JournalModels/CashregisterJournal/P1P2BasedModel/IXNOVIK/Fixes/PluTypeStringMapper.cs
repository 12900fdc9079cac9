/*
 * Translates the English PLU type names Coupon, Deposit and Agency into German names. Matching is
 * case-sensitive, and any other value is returned unchanged.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Fixes
{
    public static class PluTypeStringMapper
    {
        public static string Map(string pValue)
        {
            var map = new Dictionary<string, string> { { "Coupon", "Gutschein" }, { "Deposit", "Pfand" }, { "Agency", "Agentur" } };
            
            if(map.ContainsKey(pValue))
            {
                return map[pValue];
            }

            return pValue;
        }
    }
}
