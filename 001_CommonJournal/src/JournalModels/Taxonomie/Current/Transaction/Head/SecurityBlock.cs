/*
 * An internal class with no members, declared in this namespace.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head
{
    internal class SecurityBlock
    {
    }
}
