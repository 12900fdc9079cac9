/*
 * Payment kinds for Audicon payment rows, matching the DSFinVK Z_Zahlart ZahlartTyp member for
 * member.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows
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
