/*
 * Supplies a fixed table of five tax rates with TaxIDs 0 to 4, plus a lookup that rebuilds that
 * table on each call and returns the entry whose TaxID matches, or null.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using MiriRex.DTO.Configuration.System.TaxConfig;

namespace DALNETEC_ECRWrapper.Driver.Helper
{
    public static class TaxrateFactory
    {
        public static TaxrateList GetAll()
        {
            // Entries are added in TaxID order, but the lookup compares TaxID itself and does not
            // rely on list position.
            TaxrateList standard = new TaxrateList();
            standard.Add(new TaxRate() { Rate = 0, TaxID = 0, TaxClassification = TaxClassification.NotTaxable });
            standard.Add(new TaxRate() { Rate = 19000, TaxID = 1, TaxClassification = TaxClassification.Standard });
            standard.Add(new TaxRate() { Rate = 7000, TaxID = 2, TaxClassification = TaxClassification.Lowered });
            standard.Add(new TaxRate() { Rate = 10700, TaxID = 3, TaxClassification = TaxClassification.AverageOther });
            standard.Add(new TaxRate() { Rate = 5500, TaxID = 4, TaxClassification = TaxClassification.Average });
            return standard;
        }

        public static TaxRate GetStandardTaxrateByID(int pID)
        {

            TaxrateList standard = TaxrateFactory.GetAll();
            if (standard != null)
            {
                foreach (TaxRate taxRate in standard)
                {
                    if (taxRate.TaxID == pID)
                        return taxRate;
                }
            }


            // Reached for any ID outside 0 to 4, such as 5 or -1, so callers must check the result
            // for null.
            return null;

        }
    }
}
