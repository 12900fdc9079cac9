/*
 * Same members and values as the current StatusDefinitionType, but a distinct type.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.StatusDefinition
{
    public enum StatusDefinitionType
    {
        Real,
        Cancellation,
    }
}
