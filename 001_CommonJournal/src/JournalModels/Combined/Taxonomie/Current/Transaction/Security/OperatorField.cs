/*
 * Member names are lower case, so ToString gives "name" and "id".
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Security
{
    public enum OperatorField
    {
        name,
        id,
    }
}
