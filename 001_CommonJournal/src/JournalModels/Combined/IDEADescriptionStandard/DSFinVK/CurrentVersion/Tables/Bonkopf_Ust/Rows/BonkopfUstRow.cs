using System;
using CsvHelper.Configuration.Attributes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;


namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows
{
    /**
     * Feldname      Datentyp(Länge)   Ganz-zahlig Dezimalstellen Beispiel  Beschreibung
     * BON_ID        N..50                Ja                      7118      ID des Bons, auf den verweisen werden soll
     * UST_SCHLUESSEL                     Ja                      7         Schlüssel der Umsatzsteuer entsprechend 6.000.
     * BON_BRUTTO    N..40                Ja                   2  -1,15     Ermittelter Bruttobetrag: BON_BRUTTO = BON_NETTO + BON_UST
     * BON_NETTO     N..40                Ja                   2  -,96      Ermittelter Nettobetrag
     * BON_UST       N..40                Ja                   3  -,19      Aufgesummierte USt-Summe
     */

    public class BonkopfUstRow : ADSFinVKRow
    {
        public BonkopfUstRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }
        /// <summary>
        /// Positions 3 to 7 fix the CSV column order; indexes 0 to 2 are left to the key fields of
        /// the base row.
        /// </summary>
        [Index(3)]
        public String BON_ID { get; set; }
        [Index(4)]
        public String UST_SCHLUESSEL { get; set; }
        [Index(5)]
        public String BON_BRUTTO { get; set; }
        [Index(6)]
        public String BON_NETTO { get; set; }
        [Index(7)]
        public String BON_UST { get; set; }

        /// <summary>
        /// Reads a comma or a dot as decimal separator, independent of the machine settings.
        /// </summary>
        public decimal GetGrossAmount()
        {
            try
            {
                return Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(this.BON_BRUTTO);
            }
            catch (Exception )
            {
                // Any parse failure, including a null value, yields 0 rather than an exception.
                return 0;
            }
        }

    }
}
