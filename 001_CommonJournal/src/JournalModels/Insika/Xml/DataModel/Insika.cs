using Common_Journal.JournalModels.Insika.Xml.DataModel.general;
using Common_Journal.JournalModels.Insika.Xml.DataModel.@params;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel
{
    /// <summary>
    /// dient als Root Element für den Export als XML-Datei von der Kasse an die Lohnabrechnung.
    /// </summary>
  
    public class Insika
    {
        /// <summary>
        /// Parameters of the signing interface, written once per export next to the node list.
        /// </summary>
        public timParams timParams { get; set; }

        /// <summary>
        /// Holds reports and transactions mixed together in one list, in the order they were added.
        /// </summary>
        public InsikaNodeList InsikaNodeList { get; set; }
    }
}
