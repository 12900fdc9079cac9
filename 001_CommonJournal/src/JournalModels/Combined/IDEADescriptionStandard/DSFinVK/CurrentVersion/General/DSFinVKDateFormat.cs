namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General
{
    /// <summary>
    /// Containes the date format flags.
    /// </summary>
    public enum DSFinVKDateFormat
    {
        /// <summary>
        /// Date format like this: yyyy-MM-ddTHH:mm:ss
        /// </summary>
        Normal,

        /// <summary>
        /// Date part only, without the time.
        /// </summary>
        NormalWithoutTime,

        /// <summary>
        /// Date and time without the seconds part.
        /// </summary>
        NormalWithoutSeconds,

        /// <summary>
        /// Date format like this: yyyyMMddHHmmssfffK
        /// K = Zulu time flag assigned to UTC
        /// </summary>
        TSEDate

    }
}
