using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers
{
    /// <summary>
    /// Delivery note number from another system, keyed by closing and sequence number.
    /// </summary>
    public class ExternalDeliveryNumbersRow:AIDEADescriptionRow
    {
        public string Z_KASSE_ID { get; set; }//; string NOT NULL 20 
        public int Z_NR { get; set; }//INT NOT NULL 11 
        public int SEQNUMMER { get; set; }//INT NOT NULL 11 
        public int VORGANG_NR { get; set; }//INT NOT NULL 11 
    }
}
