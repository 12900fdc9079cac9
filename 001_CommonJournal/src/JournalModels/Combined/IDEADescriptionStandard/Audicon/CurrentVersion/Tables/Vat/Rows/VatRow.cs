/*
 * One row of the VAT table: a tax key, a rate and a description, plus the register ID and the
 * closing number the row belongs to.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Vat.Rows
{
    public class VatRow : AIDEADescriptionRow
    {
        public VatRow() : base(null)
        {
        }

        /// <summary>
        /// Copies all five columns and the owner. Vat uses this to hand out rows that can be
        /// changed without touching its stored definitions.
        /// </summary>
        public VatRow(VatRow pOther) : base(pOther.Owner)
        {
            this.UST_BESCHR = pOther.UST_BESCHR;
            this.UST_SATZ = pOther.UST_SATZ;
            this.Z_KASSE_ID = pOther.Z_KASSE_ID;
            this.Z_NR = pOther.Z_NR;
            this.UST_SCHLUESSEL = pOther.UST_SCHLUESSEL;
        }

        public int UST_SCHLUESSEL { get; set; }

        public decimal UST_SATZ { get; set; }

        public string UST_BESCHR { get; set; }

        public string Z_KASSE_ID { get; set; }

        public int Z_NR { get; set; }

        

        /// <summary>
        /// Rows of this table cannot be filled from CSV text, and they have no key string; both
        /// calls throw.
        /// </summary>
        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotSupportedException();
        }

        public override string GetKeyAttributesValuesAsString()
        {
            throw new NotSupportedException();
        }


    }
}
