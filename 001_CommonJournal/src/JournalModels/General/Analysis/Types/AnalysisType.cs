namespace Common_Journal.JournalModels.General.Analysis.Types
{
    /// <summary>
    /// This enumeration contains possible types of analysis feature.
    /// Default value is count by process type.
    /// </summary>
    public enum AnalysisType
    {
        /// <summary>
        /// Counts the different receipt process types.
        /// Displayed either by month, year or day.
        /// Default value.
        /// </summary>
        CountByProcessType,

        /// <summary>
        /// Counts process data types.
        /// Displayed either by month, year or day.
        /// </summary>
        CountByProcessDataType,

        /// <summary>
        /// Amounts by tax classification.
        /// Displayed either by month, year or day.
        /// </summary>
        AmountByTaxClassification,

        /// <summary>
        /// Amounts by payment type.
        /// Displayed either by month, year or day.
        /// </summary>
        AmountByPaymentType,

        /// <summary>
        /// Receipt type amounts.
        /// Displayed either by month, year or day.
        /// </summary>
        ReceiptTypeCount,

        /// <summary>
        /// Amounts by operation type.
        /// Operation type is e.g. inCash (Bareinnahme).
        /// Displayed either by month, year or day.
        /// </summary>
        AmountByOperationType,

        /// <summary>
        /// Amounts certified data types.
        /// Displayed either by month, year or day.
        /// </summary>
        AmountCertifiedDataType,

        /// <summary>
        /// Amounts transactions by client.
        /// All transaction clients are shown.
        /// The type of interval has no effect.
        /// </summary>
        AmountsTransactionsByClient,

        /// <summary>
        /// Shows the timepoints at which TSEs were used for signing data.
        /// </summary>
        TSEUseageTransactions,

        /// <summary>
        /// Denotes TSE transactions which have raised an error.
        /// </summary>
        TSEError,

        /// <summary>
        /// Counts the various PLUs a shop has used.
        /// </summary>
        CountPLU,

        /// <summary>
        /// Shows the amount of PLUs a shop has used.
        /// </summary>
        AmountPLU,

        /// <summary>
        /// Counts the various direct departments a shop has used.
        /// </summary>
        CountDirectDepartment,

        /// <summary>
        /// Shows the amount of direct departments a shop has used.
        /// </summary>
        AmountDirectDepartment,

        /// <summary>
        /// Shows completeness test time.
        /// </summary>
        CompletenessTest,

        /// <summary>
        /// Verifies whether a device is still securely running and the software is still/already certified.
        /// </summary>
        SecureState,

        /// <summary>
        /// Shows related sign in / sign out events to users.
        /// </summary>
        UserLoginInfo,

        /// <summary>
        /// Shows cashregister info.
        /// </summary>
        CashregisterInfo,

        /// <summary>
        /// Shows TSE info.
        /// </summary>
        TSEInfo,
        /// <summary>
        /// DataQuality is last and has no summary, unlike the other members. The documented default
        /// CountByProcessType is the one at value 0, so keep it first. AmountsTransactionsByClient
        /// ignores the interval, so callers should not expect grouping by year, month or day for
        /// it.
        /// </summary>
        DataQuality,
    }
}
