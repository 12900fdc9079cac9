/*
 * Internal class declared with no fields, properties or methods.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head
{
    class SecurityBlock
    {
    }
}
