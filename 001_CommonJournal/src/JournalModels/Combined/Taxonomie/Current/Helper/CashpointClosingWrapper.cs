namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper
{
    /// <summary>
    /// Hilfsklasse um einen Cashpoint-Closing mit dem richtigen "Wurzelelement"
    /// des JSON's auszustatten.
    /// </summary>
    public class CashpointClosingWrapper
    {
        /// <summary>
        /// The property name becomes the JSON root key.
        /// </summary>
        public CashPointClosing cash_point_closing { get; set; }
    }
}
