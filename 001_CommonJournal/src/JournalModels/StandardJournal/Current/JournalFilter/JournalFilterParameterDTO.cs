/*
 * Pairs a journal to filter with the settings to apply to it.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class JournalFilterParameterDTO
    {
        public StandardJournal JournalToFilter { get; set; }
        public JournalFilterSettingsDTO FilterSettings { get; set; }
    }
}
