/*
 * ZahlartTyp values 0 to 6, listed in alphabetical order of their names.
 */
namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment
{
    public enum ZahlartTyp
    {
        Bar = 0,
        ECKarte = 1,
        ElZahlungsdienstleister = 2,
        Guthabenkarte = 3,
        Keine = 4,
        Kreditkarte = 5,
        Unbar = 6
    }
}
