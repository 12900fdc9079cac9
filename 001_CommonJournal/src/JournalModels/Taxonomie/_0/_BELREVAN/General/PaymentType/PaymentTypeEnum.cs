/*
 * Bar is 0 and the default; Transfer is 10. Only the first five members match the Current version.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType
{
    public enum PaymentTypeEnum
    {
        Bar, Unbar, ECKarte, Kreditkarte, ElZahlungsdienstleister, Kredit, Anzahlung, Couponing, Mehrzweckgutschein, Einzweckgutschein, Transfer
    }
}
