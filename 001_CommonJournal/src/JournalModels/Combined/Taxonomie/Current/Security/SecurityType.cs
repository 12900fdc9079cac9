namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Security
{
    /// <summary>
    /// Possible security types allowed by data exchange standard.
    /// </summary>
    public enum SecurityType
    {
        /// <summary>
        /// The lowercase name is kept as declared, so its text form stays "insika".
        /// </summary>
        insika,
    }
}
