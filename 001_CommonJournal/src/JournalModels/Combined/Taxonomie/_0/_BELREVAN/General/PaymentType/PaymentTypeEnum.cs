/*
 * Payment types of 0.BELREVAN; values 0 to 4 match the current PaymentTypeEnum, but 5 and 6 do
 * not.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType
{
    public enum PaymentTypeEnum
    {
        Bar,
        Unbar,
        ECKarte,
        Kreditkarte,
        ElZahlungsdienstleister,
        Kredit,
        Anzahlung,
        Couponing,
        Mehrzweckgutschein,
        Einzweckgutschein,
        Transfer,
    }
}
