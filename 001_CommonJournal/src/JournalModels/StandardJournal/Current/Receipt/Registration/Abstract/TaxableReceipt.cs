/*
 * Adds a tax list to payable receipts and derives it from the positions. SetTaxesFromPositions
 * copies the per-rate taxes out of the positions. SetTaxRatesOfPositionsByTaxDefinitions first
 * applies the definitions to the positions, then overwrites each derived tax's Rate with the
 * definition sharing its TaxID and calls ResolveTaxes. Both return early, leaving Taxes unchanged,
 * when their inputs are null.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
  [Serializable]
  public class TaxableReceipt: PayableReceipt
  {
    public TaxrateList Taxes { get; set; }

    public override string ToString()
    {
      string result = base.ToString();
      if (Taxes != null)
      {
        result += "---------------------\n";
        result += Taxes.ToString();
        result += "---------------------";
      }
      return result;
    }

    public void SetTaxesFromPositions()
    {
      if (Positions == null) return;
      TaxrateList taxRates = Positions.GetTaxesByRateCopy();

      Taxes = new TaxrateList(taxRates);
    }

    public void SetTaxRatesOfPositionsByTaxDefinitions(TaxrateList pTaxDefinitions)
    {
      if (Positions == null || pTaxDefinitions == null) return;

      Positions.SetRateByTaxDefinitions(pTaxDefinitions);

      var taxRatesFromPositions = Positions.GetTaxesByRateCopy();

      if (taxRatesFromPositions != null)
      {
        foreach (var taxRate in taxRatesFromPositions)
        {
          if (taxRate != null)
          {
            var taxID = taxRate.TaxID;
            var taxRateDefinition = pTaxDefinitions.GetRateByID(taxID);
            if (taxRateDefinition != null)
            {
              // Taxes whose TaxID has no matching definition keep the rate they got from the
              // positions.
              taxRate.Rate = taxRateDefinition.Rate;
            }
          }
        }
      }

      if (taxRatesFromPositions != null)
      {
        Taxes = new TaxrateList(taxRatesFromPositions);
        Taxes.ResolveTaxes();
      }
    }


    public bool HasTaxes()
    {
      return Taxes != null && Taxes.Count > 0;
    }
  }
}
