/*
 * Marks a record as real or cancelled; Real is the default.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.StatusDefinition
{
    public enum StatusDefinitionType
    {
        Real,
        Cancellation,
    }
}
