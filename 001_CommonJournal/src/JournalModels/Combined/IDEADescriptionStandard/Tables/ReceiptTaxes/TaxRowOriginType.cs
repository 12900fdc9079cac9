namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes
{
    /// <summary>
    /// Specifies the origin of a tax value, to maintian traceability and to eleminate ambiguities.
    /// </summary>
    public enum TaxRowOriginType
    {

        /// <summary>
        /// General invoice item post taxation
        /// </summary>
        PositionTax,

        /// <summary>
        /// Receipt level markers.
        /// e.g. Amounts shwon on receipts which don't bellong to a position, or a section of a position
        /// </summary>
        ReceiptTax,

        /// <summary>
        /// e.g. PROGRAMME,3B_X-BON showing the taxes present in the drawer counted up
        /// </summary>
        ExpectedTaxesFinancialReportZ1,

        /// <summary>
        /// e.g. Any information found on Clerk or Stock reports
        /// </summary>
        OtherReport,

        /// <summary>
        /// e.g. Charge and Discounts are providing data like this
        /// </summary>
        ChargeDiscountTaxAdjustment,

        /// <summary>
        /// SalesClear command is transferring tax adjustment data regrading the deleted amount.
        /// </summary>
        SalesClearTaxAdjustment,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown

    }
}
