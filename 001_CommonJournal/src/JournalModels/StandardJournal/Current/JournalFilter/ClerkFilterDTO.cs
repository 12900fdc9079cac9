/*
 * Filter settings selecting a clerk by number and name plus a ClerkFilterType; the number defaults
 * to 0 and the name to null.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class ClerkFilterDTO : AFilterDTO
    {
        // Clerk.........................................................................................................
        public int ClerkNumber { get; set; }
        public string ClerkName { get; set; }
        public ClerkFilterType ClerkFilterType { get; set; }
    }
}
