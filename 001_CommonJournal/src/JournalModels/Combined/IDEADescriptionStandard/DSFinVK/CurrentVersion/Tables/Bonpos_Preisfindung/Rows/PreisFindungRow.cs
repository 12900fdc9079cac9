using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;


namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung.Rows
{

    /** 
     * Felder des Typs Preisfindung = {Bonpos_Preisfindung|POS_PREISFINDUNG}
     * N50 ist hier dezimal, das hab ich geraten, weil es explizit erwähnt wird und 0er angegeben werden, aber in keine anderne tabelle das geschieht
     * Feldname            Datentyp  Ganz-  Deczahlen Beispiel Beschreibung
     *                     Länge     zahlig
     * ---------------------------------------------------------------------
     * BON_ID              N..50     Ja            7118      ID des Bons, auf den verweisen werden soll.
     * POS_ZEILE           N..50     Ja            2         Positionszeile, die zugeordnet werden soll
     * TYP                 A..50               ?   Netto     Netto-Preise oder Brutto-Preise Enum: {Netto, Brutto}
     * UST_SCHLUESSEL                          ?   7         Schlüssel der Umsatzsteuer entsprechend 6.000.
     * PF_BRUTTO           N..40     Ja        2   -1,15     Ermittelter Bruttobetrag: bei Brutto-Kalkluation: PF_BRUTTO = PF_NETTO+PF_UST, sonst 0
     * PF_NETTO            N..40     Ja        2   -,96      Ermittelter Nettobetrag: bei Netto-Kalkulation: PF_NETTO = PF_BRUTTO+PF_UST, sonst 0
     * PF_UST              N..40     Ja        2   -,19      USt-Anteil von Preis
     */



    public class PreisFindungRow : ADSFinVKRow
    {
        #region Constructor
        public PreisFindungRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }
        #endregion

        /// <summary>
        /// PF_BRUTTO, PF_NETTO and PF_UST are decimals; for a gross-calculated row -0.96 plus -0.19
        /// gives -1.15.
        /// </summary>
        public String BON_ID { get; set; }
        public String POS_ZEILE { get; set; }
        /// <summary>
        /// Per the spec comment the only values are Netto or Brutto, though nothing here enforces
        /// that.
        /// </summary>
        public String TYP { get; set; }
        public Int32 UST_SCHLUESSEL { get; set; }
        public decimal PF_BRUTTO { get; set; }
        public decimal PF_NETTO { get; set; }
        public decimal PF_UST { get; set; }



    }
}
