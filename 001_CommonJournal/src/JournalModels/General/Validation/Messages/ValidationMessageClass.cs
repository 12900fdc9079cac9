namespace Common_Journal.JournalModels.General.Validation.Messages
{
    /// <summary>
    /// Denotes class of validation messages.
    /// </summary>
    public enum ValidationMessageClass
    {
        /// <summary>
        /// Denotes info message
        /// </summary>
        Info,

        /// <summary>
        /// Denotes warning messzage
        /// </summary>
        Warning,

        /// <summary>
        /// Denotes error message
        /// </summary>
        Error,
    }
}
