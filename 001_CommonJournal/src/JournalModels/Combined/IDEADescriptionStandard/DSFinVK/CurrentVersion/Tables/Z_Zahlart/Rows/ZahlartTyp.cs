/*
 * Payment kinds for DSFinVK Z_Zahlart rows: Bar is 0 and Unbar is 6, in declaration order.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows
{
    public enum ZahlartTyp
    {
        Bar,
        ECKarte,
        ElZahlungsdienstleister,
        Guthabenkarte,
        Keine,
        Kreditkarte,
        Unbar
    }
}
