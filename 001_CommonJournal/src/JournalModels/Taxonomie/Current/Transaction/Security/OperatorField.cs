/*
 * Holds name (0, the default) and id (1); ToString returns these lowercase names as written.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Security
{
    public enum OperatorField
    {
        name, id
    }
}
