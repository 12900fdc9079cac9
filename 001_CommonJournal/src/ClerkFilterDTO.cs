/*
 * Filter settings for selecting by clerk: a clerk number, a clerk name and a ClerkFilterType, plus
 * the IsActive switch inherited from AFilterDTO.
 */
using Common_Journal . JournalModels . CashregisterJournal . InheritedModels . RD.Enums;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class ClerkFilterDTO : AFilterDTO
    {
        public int ClerkNumber
        {
            get;
            set;
        }
        public string ClerkName
        {
            get;
            set;
        }

        public ClerkFilterType ClerkFilterType
        {
            get;
            set;
        }
    }
}
