using System;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel
{
    /// <summary>
    /// Amounts are strings, so their number format is set by whoever fills them. overflow and
    /// vatChanged are written as XML booleans.
    /// </summary>
    public class vatContainer
    {
        /// <summary>
        /// Die gelieferten Artikel und Sachbezüge (excl. Handelsgeschäfte)
        /// </summary>
        public String turnover { get; set; }
        /// <summary>
        /// Mehrwertsteuer -Beitrag  Umsatz bzw. des in Rechnung gestellten Sachbezuges
        /// </summary>
        public String vat { get; set; }
        /// <summary>
        /// der Teil vom Gesamtbelßaeg mit einem negativen Vorzeichen (für Korrekturen, Storno etc.)
        /// </summary>
        public String negativeTurnover { get; set; }
        /// <summary>
        ///  einen MEhrwertsteuersatz regulär nachgewiesen (Ja/Nein)
        /// </summary>
        public String vatRate { get; set; }
        /// <summary>
        /// wird angegeben, wenn das Data Carrier Limit erreicht wurde
        /// </summary>
        public Boolean overflow { get; set; }
        /// <summary>
        /// ndie sich innerhalb der Tagelage der Komponente ermitteln Mehrwertsteuersätze bei der ersten Verwendung dieses Felds auf
        /// ohne Eintrag zurücksetzen
        /// </summary>
        public Boolean vatChanged { get; set; }

    }
}
