using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes
{
    /// <summary>
    /// Beinhaltet alle Tax-Beträge, die zugleich für ein Item erhoben werde.
    /// Normalerweise setzt sich TaxAmounts aus nur einer einzigen Steuer zusammen wie es für
    /// Österreich auch gesetzlich festgelegt ist.
    /// Grund es hier als Liste aufzubauen, ist die zukünftige Umsetzung in Ländern wie USA,
    /// wo mehrpre prozentuelle Zuschläge existieren.
    /// </summary>
    public class TaxAmounts : List<TaxAmount>
    {
        public TaxAmounts()
        {
            
        }

        /// <summary>
        /// Deep copy: each entry becomes a new TaxAmount, so editing the copy leaves the source
        /// untouched. Null gives an empty list.
        /// </summary>
        public TaxAmounts(TaxAmounts pTaxAmounts)
        {
            if (pTaxAmounts != null)
            {
                foreach (var taxAmount in pTaxAmounts)
                {
                    var newTaxAmount = new TaxAmount(taxAmount);
                    this.Add(newTaxAmount);
                }
            }
        }
    }
}
