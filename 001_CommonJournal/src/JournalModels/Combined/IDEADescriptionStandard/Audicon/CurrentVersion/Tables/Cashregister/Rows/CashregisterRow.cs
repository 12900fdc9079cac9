/*
 * Holds the KASSE_ fields, a Z_NR and a CurrencyCode for one row of the Cashregister table.
 * Cashregister.AddRow stores the row exactly as the caller filled it, and the CSV text is written
 * from these public properties.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister.Rows
{
    public class CashregisterRow : AIDEADescriptionRow
    {
        public string KASSE_ID { get; set; }
        public string KASSE_BRAND { get; set; }
        public string KASSE_MODELL { get; set; }
        public string KASSE_SERIENNR { get; set; }
        public string KASSE_SOFTWARE_BRAND { get; set; }
        public string KASSE_SOFTWARE_VERSION { get; set; }
        public long Z_NR { get; set; }
        /// <summary>
        /// Same CurrencyCode type as in CashPerCurrencyRow and DataPaymentRow.
        /// </summary>
        public CurrencyCode KASSE_BASISWAEHRUNG_CODE { get; set; }

        public CashregisterRow(AIDEADescriptionTable pOwner) : base(pOwner)
        { }

        public CashregisterRow() : base(null)
        {
            throw new NotImplementedException();
        }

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
