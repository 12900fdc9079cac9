/*
 * Dimension subclass whose only behavior is passing the fixed name "Bediener" to ADimension.
 */
namespace Common_Journal.JournalModels.General.Analysis.Dimensions
{
    public class ClerkDimension : ADimension
    {
        public ClerkDimension()
            : base("Bediener")
        {
        }

    }
}
