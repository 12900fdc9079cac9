/*
 * Buyer kinds for Audicon transaction rows, valued 0 to 2 in declaration order.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows
{
    public enum BuyerType
    {
        Keiner,
        Kunde,
        Mitarbeiter
    }
}
