/*
 * Same as the Current BuyerType: Kunde 0 and the default, Mitarbeiter 1.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head
{
    public enum BuyerType
    {
        Kunde, Mitarbeiter
    }
}
