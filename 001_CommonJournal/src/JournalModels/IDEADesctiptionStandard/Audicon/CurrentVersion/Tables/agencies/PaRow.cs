/*
 * Agency row with id, name, street, postal code, town, country code, register id, closing number,
 * AGENTUR_STNR and AGENTUR_USTID, all settable with no validation.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.agencies
{
    public class PaRow : AIDEADescriptionRow
    {

        /// <summary>
        /// AGENTUR_ID and Z_NR are strings here, although other row types hold AGENTUR_ID and Z_NR
        /// as numbers.
        /// </summary>
        public string AGENTUR_ID { get; set; }
        public string AGENTUR_NAME { get; set; }
        public string AGENTUR_STRASSE { get; set; }
        public String AGENTUR_PLZ { get; set; }
        public String AGENTUR_ORT { get; set; }
        public CountryCode AGENTUR_LAND { get; set; }
        public String Z_KASSE_ID { get; set; }
        /// <summary>
        ///     Int 
        /// </summary>
        public string Z_NR { get; set; }
        public String AGENTUR_STNR { get; set; }
        public String AGENTUR_USTID { get; set; }
    }
}
