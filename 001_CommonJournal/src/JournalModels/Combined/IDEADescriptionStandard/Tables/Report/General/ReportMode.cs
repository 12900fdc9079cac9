namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General
{
    /// <summary>
    /// Can be indentified with the given mark in the protocol for X,Z and other reports.
    /// </summary>
    public enum ReportMode
    {
        /// <summary>
        /// ...Report-X-Fiscal data
        /// </summary>
        X,

        /// <summary>
        /// ...Report-Z-Fiscal data
        /// </summary>
        Z,

        /// <summary>
        /// Unknown...Report-I-NR
        /// </summary>
        Unknown
    }
}
