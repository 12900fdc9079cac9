/*
 * Kunde is 0 and the default; Mitarbeiter is 1.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head
{
    public enum BuyerType
    {
        Kunde, Mitarbeiter
    }
}
