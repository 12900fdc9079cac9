using System;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel.@params
{
    /// <summary>
    /// liefert die Versions-Nummer der TIM-ECR API Implementierung
    /// </summary>
    public class timParams
    {
        /// <summary>
        /// All values are strings, so any format check is left to the caller.
        /// </summary>
        public String timVersion { get; set; }
        public String tpId { get; set; }
        public String tpIdNo { get; set; }
        public String itemProfile { get; set; }
        public String certificate { get; set; }
    }
}
