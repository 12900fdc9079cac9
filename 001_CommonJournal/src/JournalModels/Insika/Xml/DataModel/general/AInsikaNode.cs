using Common_Journal.JournalModels.Insika.Xml.DataModel.report;
using Common_Journal.JournalModels.Insika.Xml.DataModel.transaction;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel.general
{
    /// <summary>
    /// beinhaltet Informationen zur exportierten Lage in der Komponente.
    /// </summary>
    [XmlInclude(typeof(report.report))] 
    [XmlInclude(typeof(transaction.transaction))]
    public  abstract class AInsikaNode
    {
        /// <summary>
        /// das Datum - Format: DDMMYYYY
        /// </summary>
        public String date { get; set; }
        /// <summary>
        /// Die Uhrzeit - Format: HHMMSS
        /// </summary>
        public String time { get; set; }
        /// <summary>
        /// die Technische ID der Kasse
        /// </summary>
        public String tpId { get; set; }
        /// <summary>
        /// Die Techniche ID der Kassen Nummer (die letzten sechs Stellen des Serialzahl) 
        /// </summary>
        public String tpIdNo { get; set; }
        /// <summary>
        /// Enthält steuerliche Informationen (Steuersatz 1)
        /// </summary>
        public vatContainer vatContainer1 { get; set; }
        /// <summary>
        /// Enthält steuerliche Informationen (Steuersatz 2)
        /// </summary>
        public vatContainer vatContainer2 { get; set; }
        /// <summary>
        /// Enthält steuerliche Informationen (Steuersatz 3)
        /// </summary>
        public vatContainer vatContainer3 { get; set; }
        /// <summary>
        /// Enthält steuerliche Informationen (Steuersatz via Pauschalierung)
        /// </summary>
        public vatContainer vatContainer4 { get; set; }
        /// <summary>
        /// Enthält steuerliche Informationen (Steuersatz via Pauschalierung)
        /// </summary>
        public vatContainer vatContainer5 { get; set; }
        /// <summary>
        /// Enthält steuerliche Informationen (Steuersatz via Pauschalierung)
        /// </summary>
        public vatContainer vatContainer6 { get; set; }
        /// <summary>
        ///  Hier ist die Signatur des Elements enthalten.
        /// </summary>
        public String sig { get; set; }
    }
    /// <summary>
    /// XmlSerializer writes items of this list as report or transaction only because of the
    /// XmlInclude attributes on AInsikaNode.
    /// </summary>
    public class InsikaNodeList : List<AInsikaNode> {}

}
