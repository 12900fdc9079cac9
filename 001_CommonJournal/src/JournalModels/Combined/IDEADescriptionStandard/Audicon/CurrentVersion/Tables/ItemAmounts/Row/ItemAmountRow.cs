/*
 * For one position, identified by Z_KASSE_ID, Z_NR, SEQNUMMER and POS_ZEILE, holds the amounts
 * BRUTTO, NETTO and UST under one UST_SCHLUESSEL and one TYP.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts.Row
{
    public class ItemAmountRow : AIDEADescriptionRow
    {
        public string Z_KASSE_ID { get; set; }

        public int Z_NR { get; set; }

        public int SEQNUMMER { get; set; }

        public int POS_ZEILE { get; set; }

        public AmountType TYP { get; set; }

        public decimal UST_SCHLUESSEL { get; set; }

        /// <summary>
        /// Nothing here ties BRUTTO, NETTO and UST together; each amount is set on its own by the
        /// caller.
        /// </summary>
        public decimal BRUTTO { get; set; }

        public decimal NETTO { get; set; }

        public decimal UST { get; set; }

        public ItemAmountRow(AIDEADescriptionTable pOwner) : base(pOwner) { }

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
