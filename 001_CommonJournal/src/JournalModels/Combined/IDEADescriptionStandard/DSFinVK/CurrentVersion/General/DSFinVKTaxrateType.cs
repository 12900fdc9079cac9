namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General
{
    /// <summary>
    /// Provides a set of Tax status.
    /// General rules can be found at: https://www.bmf-steuerrecht.de/10_2018_13acb36868.html (TSE-AS - Annex 1.9.2017)
    /// </summary>
    public enum DSFinVKTaxrateType
    {
        /// <summary>
        /// Standard is 0, so an unset tax type reads as the standard rate rather than as not
        /// determinable.
        /// </summary>
        Standard,
        
        Lowered,
        
        Average,
        
        AverageOther,
        
        NotTaxable,
        
        Taxfree,
        
        /// <summary>
        /// Use this when no rate can be assigned, instead of falling back to the default Standard.
        /// </summary>
        TaxrateNotDeterminable,

    }
}
