/*
 * Holds a list of tax rates that can be searched by TaxID. Each rate has an ID, an integer rate, a
 * double rate and a classification.
 */
using System.Collections.Generic;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;

namespace MiriRex.DTO.Configuration.System.TaxConfig
{
    public class TaxConfiguration
    {
        public TaxrateList TaxRates { get; set; }
    }

    public class TaxrateList : List<TaxRate>
    {
        public TaxRate GetByID(int pTaxID)
        {
            foreach (var tax in this)
            {
                // Returns the first rate with the given TaxID, or null when none matches.
                if (tax.TaxID == pTaxID)
                {
                    return tax;
                }
            }

            return null;
        }
    }

    public class TaxRate
    {
        public int               TaxID               { get; set; }
        public int               Rate                { get; set; }
        public double            RateAsDouble        { get; set; }
        public TaxClassification TaxClassification   { get; set; }

        public override string ToString()
        {
            // Shows only the classification, so two rates with the same classification print the
            // same text.
            return TaxClassification.ToString();
        }
    }
}
