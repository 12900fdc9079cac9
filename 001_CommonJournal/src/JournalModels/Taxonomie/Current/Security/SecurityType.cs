/*
 * Its single member, insika, is 0 and therefore the default.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Security
{
    public enum SecurityType
    {
        insika
    }
}
