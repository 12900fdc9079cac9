/*
 * Lists the logical outcomes a device response can carry. No member has an explicit value, so the
 * values are numbered in order from zero. NotSet stands apart from NoError, and UnknownStatusWord
 * closes the list.
 */
namespace BribeLix.FileInterpreter
{
    /// <summary>
    /// The logical status word of a response, resolved from its last two payload bytes by
    /// StatusWordResolver.
    /// </summary>
    public enum StatusWordEnum
    {
        /// <summary>
        /// Being first, NotSet is 0, the default for any field or array element of this type, so a
        /// status never assigned reads as NotSet and not as NoError. Inserting a member anywhere
        /// above the end renumbers every member after it, which matters wherever these values are
        /// stored or compared as numbers.
        /// </summary>
        NotSet,
        NoError,
        InternalError,
        TimeNotSet,
        AlreadyATransactionInProgress,
        NoTransactionInProgress,
        WrongCommandLength,
        NotEnoughDataWrittinDuringTransaction,
        InvalidParameter,
        GivinTransactionIsNotStartet,
        MaximalTransactionsReached,
        CertificateExpired,
        NoLastTransactionToFetch,
        CommandNotAllowedInCurrentState,
        SignaturesExceeded,
        NotAuthorized,
        ClientNotRegistered,
        FailedToDelete,
        WrongStateExportInProgress,
        WrongStateChangedPUKRequired,
        WrongStateChangedPINRequired,
        WrongStateRegisteredTaxIDRequired,
        WrongStateActiveERSInterfaceRequired,
        WrongStateSelfTestMustBeRun,
        WrongStatePassedSelfTestRequired,
        TSEAlreadyInitialized,
        TSEDecomissioned,
        TSENotInitialized,
        AuthenticationFailed,
        PINIsBlocked,
        GivinUserIsNotAuthenticated,
        SelfTestFailed,
        CSPSelfTestFailed,
        NoExportInProgress,
        NewDataKeepPolling,
        NoMatchingEntries,
        CommandNotFound,
        SignatureCreationError,
        UnknownStatusWord
    }
}
