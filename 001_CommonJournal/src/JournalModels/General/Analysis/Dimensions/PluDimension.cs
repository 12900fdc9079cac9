/*
 * Dimension subclass whose only behavior is passing the fixed name "Artikel" to ADimension.
 */
namespace Common_Journal.JournalModels.General.Analysis.Dimensions
{
    public class PluDimension : ADimension
    {
        public PluDimension()
            : base("Artikel")
        {
        }


    }
}
