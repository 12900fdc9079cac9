using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.agencies.Rows
{
    /// <summary>
    /// Every field is text except AGENTUR_LAND, which holds a CountryCode value.
    /// </summary>
    public class PaRow : AIDEADescriptionRow
    {
        public PaRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        /// <summary>
        ///     AGENTUR_ID
        /// </summary>
        public string AGENTUR_ID { get; set; }

        /// <summary>
        ///     AGENTUR_NAME
        /// </summary>
        public string AGENTUR_NAME { get; set; }

        /// <summary>
        ///     AGENTUR_STRASSE
        /// </summary>
        public string AGENTUR_STRASSE { get; set; }

        /// <summary>
        ///     AGENTUR_PLZ
        /// </summary>
        public string AGENTUR_PLZ { get; set; }

        /// <summary>
        ///     AGENTUR_ORT
        /// </summary>
        public string AGENTUR_ORT { get; set; }

        /// <summary>
        ///     AGENTUR_LAND
        /// </summary>
        public Common_Journal.General.ISO.CountryCode AGENTUR_LAND { get; set; }

        /// <summary>
        ///     Z_KASSE_ID
        /// </summary>
        public string Z_KASSE_ID { get; set; }

        /// <summary>
        ///     Z_NR
        /// </summary>
        public string Z_NR { get; set; }

        /// <summary>
        ///     AGENTUR_STNR
        /// </summary>
        public string AGENTUR_STNR { get; set; }

        /// <summary>
        ///     AGENTUR_USTID
        /// </summary>
        public string AGENTUR_USTID { get; set; }
    }
}
