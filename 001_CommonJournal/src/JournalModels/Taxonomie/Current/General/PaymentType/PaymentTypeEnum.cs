/*
 * Bar is 0 and the default; Keine is last, at 6.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType
{
    public enum PaymentTypeEnum
    {
        Bar, Unbar, ECKarte, Kreditkarte, ElZahlungsdienstleister, GuthabenKarte, Keine
    }
}
