namespace Common_Journal.JournalModels.General.Validation
{
    /// <summary>
    /// Denotes test status enums.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Succeeded is value 0, so a default TestStatus reports success rather than NotRun.
        /// </summary>
        Succeeded,

        Warn,

        Failed,

        NotRun,

        Running,
    }
}
