/*
 * Coin is 0 and the default; Note is 1.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit
{
    public enum CashUnitType
    {
        Coin, Note
    }
}
