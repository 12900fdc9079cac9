/*
 * Real is 0 and the default; Cancellation is 1.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Head.StatusDefinition
{
    public enum StatusDefinitionType
    {
        Real, Cancellation
    }
}
