namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General
{
    /// <summary>
    /// Members carry implicit values in declaration order, so inserting or reordering shifts every
    /// later value. Note that default(ReportType) is Financial, not Unknown, because Unknown is
    /// declared second. An unset field therefore reads as a financial report rather than an unknown
    /// one. Keep new members at the end unless every stored or compared numeric value is updated
    /// too.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Financial receipt (table C in ESER standard XSD documentation). Used for X/Z reports in german implementation.
        /// </summary>
        Financial,

        /// <summary>
        /// Reserved for generic and unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Plu (german "Artikel") report.
        /// </summary>
        Plu,

        /// <summary>
        /// Time report (no tax definition contained).
        /// </summary>
        Time,

        /// <summary>
        /// Clerk report.
        /// </summary>
        OpenTable,

        /// <summary>
        /// Not in ESER standard defined.
        /// </summary>
        Custom,

        /// <summary>
        /// Department groups report. Department without empty entries
        /// </summary>
        DepartmentGroups,

        /// <summary>
        /// GroupsPerClerk.
        /// </summary>
        GroupsPerClerk,

        /// <summary>
        /// Electronic journal report (no tax definition contained).
        /// </summary>
        ElectronicJournal,

        /// <summary>
        /// Not in ESER standard defined.
        /// </summary>
        Drawer,

        /// <summary>
        /// Department (department for filling in free articles, e.g.
        /// </summary>
        Department,

        /// <summary>
        /// AllClerk.
        /// </summary>
        AllClerk,

        /// <summary>
        /// SingleClerk.
        /// </summary>
        SingleClerk,

        /// <summary>
        /// Not defined by DSFinV-K in ESER ADS.
        /// </summary>
        ClerkSelfInvoice,

        /// <summary>
        /// StockReport.
        /// </summary>
        StockReport,

        /// <summary>
        /// Urgent Plus (Urgent Plus = the order in which the receipts were produced).
        /// </summary>
        UrgentPlu,

        /// <summary>
        /// Plu maintanance.
        /// </summary>
        PluMaintanance,

        /// <summary>
        /// Day report (beginning and end of day documentation).
        /// </summary>
        DayReport,
    }
}
