/*
 * Maps the two status-word bytes of a TSE response to a StatusWordEnum. The first byte chooses a
 * family and the second picks the case within it. SwissbitResponse.StatusWord supplies the last
 * two payload bytes. Any pair that no branch covers falls through every check and ends as
 * UnknownStatusWord.
 */
namespace BribeLix.FileInterpreter
{
    public static class StatusWordResolver
    {
        public static StatusWordEnum Resolve(byte pA, byte pB)
        {
            // Only the pair 0x00 0x00 counts as success; 0x00 with any other second byte reaches
            // no branch below and yields UnknownStatusWord.
            if (pA == 0 && pB == 0)
            {
                return StatusWordEnum.NoError;
            }
            // A second byte with no case here, such as 0x0B or 0x13, leaves the switch without
            // returning, fails every later first-byte test and ends as UnknownStatusWord.
            if (pA == 0x10)
            {
                switch (pB)
                {
                    case 0x01:
                        return StatusWordEnum.InternalError;
                    case 0x02:
                        return StatusWordEnum.TimeNotSet;
                    case 0x03:
                        return StatusWordEnum.AlreadyATransactionInProgress;
                    case 0x04:
                        return StatusWordEnum.NoTransactionInProgress;
                    case 0x05:
                        return StatusWordEnum.WrongCommandLength;
                    case 0x06:
                        return StatusWordEnum.NotEnoughDataWrittinDuringTransaction;
                    case 0x07:
                        return StatusWordEnum.InvalidParameter;
                    case 0x08:
                        return StatusWordEnum.GivinTransactionIsNotStartet;
                    case 0x09:
                        return StatusWordEnum.MaximalTransactionsReached;
                    case 0x0a:
                        return StatusWordEnum.CertificateExpired;
                    case 0x0c:
                        return StatusWordEnum.NoLastTransactionToFetch;
                    case 0x0D:
                        return StatusWordEnum.CommandNotAllowedInCurrentState;
                    case 0x0E:
                        return StatusWordEnum.SignaturesExceeded;
                    case 0x0F:
                        return StatusWordEnum.NotAuthorized;
                    // Second bytes 0x09 and 0x10 give the same enum value, so the two cannot be
                    // told apart from the result alone.
                    case 0x10:
                        return StatusWordEnum.MaximalTransactionsReached;
                    case 0x11:
                        return StatusWordEnum.ClientNotRegistered;
                    case 0x12:
                        return StatusWordEnum.FailedToDelete;
                    case 0x16:
                        return StatusWordEnum.WrongStateExportInProgress;
                    case 0x50:
                        return StatusWordEnum.WrongStateChangedPUKRequired;
                    case 0x51:
                        return StatusWordEnum.WrongStateChangedPINRequired;
                    case 0x52:
                        return StatusWordEnum.WrongStateRegisteredTaxIDRequired;
                    case 0x53:
                        return StatusWordEnum.WrongStateActiveERSInterfaceRequired;
                    case 0x54:
                        return StatusWordEnum.WrongStateSelfTestMustBeRun;
                    case 0x55:
                        return StatusWordEnum.WrongStatePassedSelfTestRequired;
                    case 0xFD:
                        return StatusWordEnum.TSEAlreadyInitialized;
                    case 0xFE:
                        return StatusWordEnum.TSEDecomissioned;
                    case 0xFF:
                        return StatusWordEnum.TSENotInitialized;

                }
            }
            // Every second byte maps to AuthenticationFailed here; pB is not inspected.
            if (pA == 0x11)
            {
                return StatusWordEnum.AuthenticationFailed;
            }
            // Only 0x01 and 0x02 are known; any other second byte falls through to
            // UnknownStatusWord.
            if (pA == 0x12)
            {
                switch (pB)
                {
                    case 0x01:
                        return StatusWordEnum.PINIsBlocked;
                    case 0x02:
                        return StatusWordEnum.GivinUserIsNotAuthenticated;
                }
            }
            if (pA == 0x13)
            {
                // These are ranges, not single values: 0x13 0x07 gives SelfTestFailed, 0x13 0x1A
                // gives CSPSelfTestFailed, and 0x13 0x20 or higher gives UnknownStatusWord.
                if (pB <= 0x0F)
                {
                    return StatusWordEnum.SelfTestFailed;
                }
                else if (pB <= 0x1F)
                {
                    return StatusWordEnum.CSPSelfTestFailed;
                }
            }
            if (pA == 0x20)
            {
                // Each test is an upper bound checked in order, so 0x00 and 0x01 both give
                // NoExportInProgress, 0x02 gives NewDataKeepPolling, 0x03 gives NoMatchingEntries,
                // and 0x04 upward gives UnknownStatusWord.
                if (pB <= 0x01)
                {
                    return StatusWordEnum.NoExportInProgress;
                }
                if (pB <= 0x02)
                {
                    return StatusWordEnum.NewDataKeepPolling;
                }
                else if (pB <= 0x03)
                {
                    return StatusWordEnum.NoMatchingEntries;
                }
            }
            // For 0xF0 and 0xFF the second byte is ignored; 0xF0 0x42, for example, still gives
            // CommandNotFound.
            if (pA == 0xF0)
            {
                return StatusWordEnum.CommandNotFound;
            }
            if (pA == 0xFF)
            {
                return StatusWordEnum.SignatureCreationError;
            }
            return StatusWordEnum.UnknownStatusWord;
        }
    }
}
