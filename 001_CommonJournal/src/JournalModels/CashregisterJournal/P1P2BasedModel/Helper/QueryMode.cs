namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper
{
    /// <summary>
    /// The query mode of the P2 analysis result
    /// </summary>
    public enum QueryMode
    {
        /// <summary>
        /// Ej all was queried (-EJ or -EJALL)
        /// </summary>
        EjAll,

        /// <summary>
        /// Ex red was queried
        /// </summary>
        IXNOVIK,
    }

}
