/*
 * Buyer kinds of the current taxonomy; Kunde is 0 and the default.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head
{
    public enum BuyerType
    {
        Kunde,
        Mitarbeiter,
    }
}
