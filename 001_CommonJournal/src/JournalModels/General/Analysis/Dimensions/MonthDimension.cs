/*
 * Dimension subclass whose only behavior is passing the fixed name "Monat" to ADimension.
 */
namespace Common_Journal.JournalModels.General.Analysis.Dimensions
{
    public class MonthDimension : ADimension
    {
        public MonthDimension() : base("Monat")
        {
        }
    }
}
