using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Locations
{
    /// <summary>
    /// Location of the closing, linked to the cash point closing through Z_NR and Z_KASSE_ID.
    /// </summary>
    public class LocationRow : AIDEADescriptionRow
    {
        public string LOC_NAME { get; set; }//STRING 50 NOT NULL 
        public string LOC_STRASSE { get; set; }//STRING 50 NOT NULL 
        public string LOC_PLZ { get; set; }//STRING 6 NOT NULL 
        public string LOC_ORT { get; set; }//STRING 50 NOT NULL 
        public CountryCode LOC_LAND { get; set; }//CHAR NOT NULL 2 
        public string LOC_USTID { get; set; }//STRING 20 
        public int Z_NR { get; set; }//INT NOT NULL 11 ref KASSE-ABSCHLUSS 
        public string Z_KASSE_ID { get; set; }//STRING NOT NULL 20 ref KASSE-ABSCHLUSS 


    }
}
