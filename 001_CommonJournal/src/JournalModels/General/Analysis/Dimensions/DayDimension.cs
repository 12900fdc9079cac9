/*
 * Dimension subclass whose only behavior is passing the fixed name "Tag" to ADimension.
 */
namespace Common_Journal.JournalModels.General.Analysis.Dimensions
{
    public class DayDimension : ADimension
    {
        public DayDimension() : base("Tag")
        {
        }
    }
}
