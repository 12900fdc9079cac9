/*
 * Builds a fixed table of tax rates. Each call to Get creates a new TaxrateList, so a caller can
 * change its copy without affecting other callers.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using MiriRex.DTO.Configuration.System.TaxConfig;

namespace MiriRex.Helper {
    public static class StandardTaxrateRepo {
        /// <summary>
        /// Returns five entries with TaxID 0 to 4: not taxable at 0, standard at 19, lowered at 7,
        /// AverageOther at 10.7 and Average at 5.5. The pName argument does not affect the result.
        /// </summary>
        public static TaxrateList Get(string pName) {
            TaxrateList lList = new TaxrateList();
            TaxRate lTaxCategory = new TaxRate();
            lTaxCategory.Rate = 0;
            lTaxCategory.RateAsDouble = 0;
            lTaxCategory.TaxClassification = TaxClassification.NotTaxable;
            lTaxCategory.TaxID = 0;
            lList.Add(lTaxCategory);
            
            lTaxCategory = new TaxRate();
            // Rate is the percentage times 1000, the same scale PercentToECRInteger uses for
            // ECR120. So 19 becomes 19000, and 10.7 becomes 10700 further down.
            lTaxCategory.Rate = 19000;
            lTaxCategory.RateAsDouble = 19;
            lTaxCategory.TaxClassification = TaxClassification.Standard;
            lTaxCategory.TaxID = 1;
            lList.Add(lTaxCategory);
            
            
            lTaxCategory = new TaxRate();
            lTaxCategory.Rate = 7000;
            lTaxCategory.RateAsDouble = 7;
            lTaxCategory.TaxClassification = TaxClassification.Lowered;
            lTaxCategory.TaxID = 2;
            lList.Add(lTaxCategory);
            
            
            lTaxCategory = new TaxRate();
            lTaxCategory.Rate = 10700;
            lTaxCategory.RateAsDouble = 10.7;
            lTaxCategory.TaxClassification = TaxClassification.AverageOther;
            lTaxCategory.TaxID = 3;
            lList.Add(lTaxCategory);
            
            
            lTaxCategory = new TaxRate();
            lTaxCategory.Rate = 5500;
            lTaxCategory.RateAsDouble = 5.5;
            lTaxCategory.TaxClassification = TaxClassification.Average;
            lTaxCategory.TaxID = 4;
            lList.Add(lTaxCategory);
            
            
            return lList;
        }
    }
}
