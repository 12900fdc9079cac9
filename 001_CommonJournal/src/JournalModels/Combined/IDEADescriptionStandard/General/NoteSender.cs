namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    /// <summary>
    /// Identifies which processing stage wrote a note. Unknown is 0, so a note without an explicit
    /// sender reads as Unknown.
    /// </summary>
    public enum NoteSender
    {

        /// <summary>
        /// General set flag
        /// </summary>
        Unknown,

        /// <summary>
        /// The source is the interpreter
        /// </summary>
        Interpreter,

        /// <summary>
        /// The source is the validator
        /// </summary>
        Validation,

        /// <summary>
        /// The source is the transformer
        /// </summary>
        Transformation,

        /// <summary>
        /// The data was accounted by MD-Accounting or MD-TaxGuard
        /// Generally found in accounted files.
        /// </summary>
        Accounting
    }
}
