namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    /// <summary>
    /// Provides flags for all standard tables used by the core.
    /// The "Security" flag belongs to the external security product that uses the standard tables.
    /// </summary>
    public enum TableClass
    {
        /// <summary>
        /// None is 0 and the default, meaning a table is in no class until one is set.
        /// </summary>
        None,

        /// <summary>
        /// Contains meta data flags.
        /// </summary>
        RootData,

        /// <summary>
        /// Contains accountable data flags.
        /// </summary>
        AccountableData,

        /// <summary>
        /// Contains transaction access information flags.
        /// </summary>
        Transaction,

        /// <summary>
        /// Contains transaction details related flags.
        /// </summary>
        TransactionDetails,

        /// <summary>
        /// Used by security software.
        /// </summary>
        Security
    }
}
