namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General
{
    /// <summary>
    /// Containes the encoding of fills.
    /// </summary>
    public enum ProcessDataEncodingEnum
    {
        /// <summary>
        /// ASCII is 0 and therefore the default encoding of an unset value.
        /// </summary>
        ASCII,

        UTF_8
    }
}
