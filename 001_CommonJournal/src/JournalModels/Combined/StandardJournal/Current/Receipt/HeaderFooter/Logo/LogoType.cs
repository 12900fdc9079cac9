namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo
{
    /// <summary>
    /// Denotes possible types of logo.
    /// </summary>
    public enum LogoType
    {
        /// <summary>
        /// Link from e.g. internet.
        /// </summary>
        Uri,

        /// <summary>
        /// Logo as file present in local directory.
        /// </summary>
        File,

        None,
    }
}
