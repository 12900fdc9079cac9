namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog
{
    /// <summary>
    /// Severities in rising order from Info (0) to Error (2). Only Error blocks the integration
    /// until the data is checked.
    /// </summary>
    public enum IntegrationMessageType
    {
        /// <summary>
        /// Information
        /// </summary>
        Info,

        /// <summary>
        /// Warning
        /// </summary>
        Warning,

        /// <summary>
        /// Error. Data must be controlled before integration can proceed.
        /// </summary>
        Error
    }
}
