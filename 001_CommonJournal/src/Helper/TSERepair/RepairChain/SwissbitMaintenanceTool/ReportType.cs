namespace Common_Journal.Helper.TSERepair.RepairChain.SwissbitMaintenanceTool
{
    /// <summary>
    ///     Used by SwissBit TSE Maintenance Tool ReportFilesCreator to determine the new state of the burned in TSE during a
    ///     transaction
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Passed is 0 and so is the default.
        /// </summary>
        Passed,
        Error
    }
}
