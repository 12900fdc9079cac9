/*
 * Named list type for ADimension items; it adds no members of its own.
 */
namespace Common_Journal.JournalModels.General.Analysis.Dimensions
{
    public class DimensionList : System.Collections.Generic.List<ADimension>
    {

    }
}
