namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit
{
    /// <summary>
    /// Denotes enums cash unit types.
    /// </summary>
    public enum CashUnitType
    {
        /// <summary>
        /// Coin (e.g. 5 Cent coin)
        /// </summary>
        Coin,

        /// <summary>
        /// Note (e.g. 5 EUR Note)
        /// </summary>
        Note,
    }
}
