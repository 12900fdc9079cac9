/*
 * One payment record of a transaction, keyed by register id, Z_NR and sequence number, with
 * payment name, type, currency code and amounts in payment and base currency.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment
{
    public class DataPaymentRow : AIDEADescriptionRow
    {
        /// <summary>
        /// Z_KASSE_ID is an int here, while every other row type that has it holds a string.
        /// </summary>
        public int Z_KASSE_ID { get; set; }
        public long Z_NR { get; set; }
        public long SEQNUMMER { get; set; }
        public string ZAHLART_NAME { get; set; }
        public ZahlartTyp ZAHLART_TYP { get; set; } //string-50 / typ = int 
        public CurrencyCode ZAHLWAEH_CODE { get; set; }
        public decimal ZAHLSAEH_BETRAG { get; set; }
        public decimal BASISWAEH_BETRAG { get; set; }
    }
}
