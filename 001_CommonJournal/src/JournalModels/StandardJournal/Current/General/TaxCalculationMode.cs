/*
 * ExclusiveTax is 0 and the default; InclusiveTax is 1.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General
{
    public enum TaxCalculationMode
    {
        ExclusiveTax, InclusiveTax
    }
}
