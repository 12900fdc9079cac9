/*
 * Maps a numeric tax ID to its tax rate class: 0 is Taxfree, 1 Standard, 2 Lowered1, 3 Lowered2
 * and 4 Special1.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Helper
{
    public static class TaxIDToTaxClassResolver
    {
        public static TaxrateType Resolve(int pTaxID)
        {
            if (pTaxID == 0)
            {
                return TaxrateType.Taxfree;
            }
            else if (pTaxID == 1)
            {
                return TaxrateType.Standard;
            }
            else if (pTaxID == 2)
            {
                return TaxrateType.Lowered1;
            }
            else if (pTaxID == 3)
            {
                return TaxrateType.Lowered2;
            }
            else if (pTaxID == 4)
            {
                return TaxrateType.Special1;
            }
            else
            {
                // Any ID outside 0 to 4, including negatives, throws an
                // ArgumentOutOfRangeException with no parameter name or message, so callers must
                // catch it or pass only known IDs.
                throw new ArgumentOutOfRangeException();
            }
        }
    }
}
