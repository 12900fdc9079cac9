/*
 * Internal class without members, visible only inside its assembly.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head
{
    class SecurityBlock
    {
    }
}
