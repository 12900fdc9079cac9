/*
 * Dimension subclass whose only behavior is passing the fixed name "Steuersatz" to ADimension.
 */
namespace Common_Journal.JournalModels.General.Analysis.Dimensions
{
    public class TaxRateDimension : ADimension
    {
        public TaxRateDimension()
            : base("Steuersatz")
        {
        }
    }
}
