/*
 * Same members and values as the Current StatusDefinitionType: Real 0, Cancellation 1.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.StatusDefinition
{
    public enum StatusDefinitionType
    {
        Real, Cancellation
    }
}
