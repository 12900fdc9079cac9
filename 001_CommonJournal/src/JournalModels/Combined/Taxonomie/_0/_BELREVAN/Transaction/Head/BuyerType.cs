namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head
{
    /// <summary>
    /// This is a separate copy of the current BuyerType, kept for the 0.BELREVAN taxonomy.
    /// </summary>
    public enum BuyerType
    {
        Kunde,
        Mitarbeiter,
    }
}
