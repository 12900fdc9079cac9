/*
 * Pairs a StandardJournal with a JournalFilterSettingsDTO as one parameter object; both properties
 * start null.
 */
using Common_Journal . JournalModels . Combined . StandardJournal . Current . Receipt . General;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class JournalFilterParameterDTO
    {
        public StandardJournal JournalToFilter
        {
            get;
            set;
        }
        public JournalFilterSettingsDTO FilterSettings
        {
            get;
            set;
        }
    }
}
