/*
 * Payment types of the current taxonomy; Bar is 0 and so the default.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType
{
    public enum PaymentTypeEnum
    {
        Bar,
        Unbar,
        ECKarte,
        Kreditkarte,
        ElZahlungsdienstleister,
        GuthabenKarte,
        Keine,
    }
}
