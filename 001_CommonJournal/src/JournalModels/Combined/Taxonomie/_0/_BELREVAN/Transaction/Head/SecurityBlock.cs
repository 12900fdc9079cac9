/*
 * Declares an internal type with no members.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head
{
    internal class SecurityBlock
    {
    }
}
