/*
 * ByName is 0 and the default; ByClerkNumber is 1.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public enum ClerkFilterType
    {
        ByName, ByClerkNumber
    }
}
