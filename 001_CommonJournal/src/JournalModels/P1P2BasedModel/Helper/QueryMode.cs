namespace Common_Journal.JournalModels.P1P2BasedModel.Helper
{
    /// <summary>
    /// The values are explicit: EjAll is 0, which is also the default, and IXNOVIK is 1.
    /// </summary>
    public enum QueryMode
    {
        EjAll = 0, IXNOVIK = 1
    }
}
