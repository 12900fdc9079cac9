/*
 * Supplies the fixed table pairing tax classes with IDs 1 to 7, and resolves a tax ID to its
 * class. Each call builds a new list, so callers may change the result freely.
 */
namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes
{
    public static class TaxratesByClassification
    {
        public static TaxesList GetAll()
        {
            TaxesList lResult = new TaxesList
            {
                new TaxAmount(TaxClassification.Standard,1),
                new TaxAmount(TaxClassification.Lowered,2),
                new TaxAmount(TaxClassification.AverageOther,3),
                new TaxAmount(TaxClassification.Average,4),
                new TaxAmount(TaxClassification.NotTaxable,5),
                new TaxAmount(TaxClassification.Taxfree,6),
                new TaxAmount(TaxClassification.TaxrateNotDeterminable, 7)
            };

            return lResult;
        }

        public static TaxesList GetTSERelevant()
        {
            // After the two removals, IDs 1, 2, 3, 4 and 7 remain.
            TaxesList lResult = GetAll();
            lResult.RemoveByClass(TaxClassification.NotTaxable);
            lResult.RemoveByClass(TaxClassification.Taxfree);
            return lResult;
        }

        public static TaxClassification GetClassificationByID(int pTaxTaxID)
        {
            TaxesList lTaxesList = GetTSERelevant();
            // Any ID above 5 is folded into 7. For example, 6 or 9 becomes 7 and yields
            // TaxrateNotDeterminable.
            if (pTaxTaxID > 5)
            {
                pTaxTaxID = 7; //In diesem Fall müssen die Beträge unter pTaxTaxID 7 gesammelt werden (AT-01, 4.3.1)
            }
            foreach (TaxAmount lTax in lTaxesList)
            {
                if (lTax.TaxID == pTaxTaxID)
                {
                    return lTax.TaxClassification;
                }
            }
           
            // Reached for ID 5, since NotTaxable was removed from the searched list, and for 0 or
            // negative IDs.
            return TaxClassification.Unknown;
        }
    }
}
