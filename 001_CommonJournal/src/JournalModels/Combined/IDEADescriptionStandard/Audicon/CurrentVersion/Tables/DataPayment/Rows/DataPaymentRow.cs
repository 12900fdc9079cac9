/*
 * One payment line holding Z_KASSE_ID, Z_NR, SEQNUMMER, a name, a ZahlartTyp, a currency code and
 * two amounts. DatapaymentRows filters these lines on Z_NR and ZAHLART_TYP and sums
 * BASISWAEH_BETRAG.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.DataPayment.Rows
{
    public class DataPaymentRow : AIDEADescriptionRow
    {
        public int Z_KASSE_ID { get; set; }

        public long Z_NR { get; set; }

        public long SEQNUMMER { get; set; }

        public string ZAHLART_NAME { get; set; }

        public ZahlartTyp ZAHLART_TYP { get; set; }

        public CurrencyCode ZAHLWAEH_CODE { get; set; }

        public decimal ZAHLSAEH_BETRAG { get; set; }

        /// <summary>
        /// The value that DatapaymentRows.SumUpAllPayments adds up; ZAHLSAEH_BETRAG is not part of
        /// that sum.
        /// </summary>
        public decimal BASISWAEH_BETRAG { get; set; }

        /// <summary>
        /// Builds a row with no owning table, since the base receives null.
        /// </summary>
        public DataPaymentRow() : base(null)
        { }

        public DataPaymentRow(AIDEADescriptionTable pOwner) : base(pOwner)
        { }

        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotImplementedException();
        }

        public override string GetKeyAttributesValuesAsString()
        {
            throw new NotImplementedException();
        }
    }
}
