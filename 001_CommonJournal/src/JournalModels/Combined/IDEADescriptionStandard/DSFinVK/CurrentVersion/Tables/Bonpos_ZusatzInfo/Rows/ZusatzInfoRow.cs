using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;


namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo.Rows
{

    /**
     * Feldname               Datentyp(Länge)  Ganz-zahlig Dezimalstellen Beispiel     Beschreibung
     * BON_ID                 N..50            Ja                        7118         ID des Bons, auf den verweisen werden soll
     * POS_ZEILE              N..50            Ja                        21           Positionszeile, auf die hier verwiesen werden soll
     * ZI_ART_NR              A..50 ?     ?     ?                         27914        Eindeutige Artikelnummer des Zusatzelements
     * ZI_GTIN                A..50 ?     ?     ?                         0614456648598Gültige GTIN des Zusatzelements
     * ZI_NAME                A..200 ?    ?     ?                         Bier 0,5l    Bezeichnung des Zusatzelements
     *
     * ZI_MENGE               N..16            Ja                  ?     1            Menge im Zusatzelement
     * ZI_FAKTOR              N..16            Ja                  ?     1            Inhalt je Angebotsmenge(z.B. 500(ml))(wenn nicht vorhanden 1)
     * ZI_EINHEIT             A..50 enum  ?     ?                         ML           Einheit der Angebotsmenge(wenn nicht vorhanden "St")
     *
     * ZI_UST_SCHLUESSSEL     N..50 enum       Ja                        7            Schlüssel der Umsatzsteuer entsprechend 6.000. Alternativ kann 0 verwendet werden, wenn die UST nicht relevant ist. Bei abweichenden UST muss Plausibiliät sichergestellt werden.
     *
     * ZI_BASISPREIS_BRUTTO   N..40            Ja               2    -1,15        Ermittelter Grundpreis inkl. UST über alle Zahlungsmittel abzüglich regulärer UST, angepasste Ust wird nicht mit einbezogen.
     * ZI_BASISPREIS_NETTO    N..40            Ja               2    -,96         Ermittelter Grundpreis exkl. UST über alle Zahlungsmittel abzüglich regulärer UST, angepasste Ust wird nicht mit einbezogen.
     * ZI_BASISPREIS_USt      N..40            Ja               2    -,19         Anteil UST von Basispreis über alle Zahlungsmittel abzüglich regulärer UST, angepasste Ust wird nicht mit einbezogen.
     */
    public class ZusatzInfoRow : ADSFinVKRow
    {

        public ZusatzInfoRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }


        /// <summary>
        /// Identifiers stay strings so leading zeros and long values survive the round trip.
        /// </summary>
        public String BON_ID { get; set; }
        public String POS_ZEILE { get; set; }
        public String ZI_ART_NR { get; set; }
        public String ZI_GTIN { get; set; }
        public String ZI_NAME { get; set; }
        public String ZI_WARENGR_ID { get; set; }
        public String ZI_WARENGR { get; set; }
        /// <summary>
        /// Quantity and factor are decimal; the spec comment above gives 1 as the value when
        /// nothing else applies.
        /// </summary>
        public decimal ZI_MENGE { get; set; }
        public decimal ZI_FAKTOR { get; set; }
        public String ZI_EINHEIT { get; set; }
        /// <summary>
        /// Integer tax key; 0 is allowed when VAT does not matter for the element.
        /// </summary>
        public Int32 ZI_UST_SCHLUESSSEL { get; set; }
        /// <summary>
        /// Example from the spec: gross -1.15 splits into net -0.96 plus VAT -0.19.
        /// </summary>
        public decimal ZI_BASISPREIS_BRUTTO { get; set; }
        public decimal ZI_BASISPREIS_NETTO { get; set; }
        public decimal ZI_BASISPREIS_USt { get; set; }

       
    }
}
