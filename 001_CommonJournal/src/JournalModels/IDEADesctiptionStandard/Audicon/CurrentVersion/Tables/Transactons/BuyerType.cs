/*
 * BuyerType has two members: Kunde as 0 and Mitarbeiter as 1.
 */
namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons
{
    public enum BuyerType
    {
        Kunde = 0,
        Mitarbeiter = 1
    }
}
