/*
 * Enums for log message metadata: which log kind is certified, how its time is stored, the
 * signature algorithm, and which system function it records.
 */
namespace CytaNex.LogMessages.Meta
{
    public enum CertifiedDataType
    {
        None = 0,
        LogSys = 1,
        LogTra = 2,
        LogAud = 3
    }

    public enum LogMessageTimeFormat
    {
        Unknown = 0,
        UnixTimeStamp = 1
    }

    public enum SignatureAlgorithm
    {
        Unknown = 0,
        ecdsa_plain_signatures = 1,
        ecdsa_plain_SHA224 = 2,
        ecdsa_plain_SHA256 = 3,
        ecdsa_plain_SHA384 = 4,
        ecdsa_plain_SHA512 = 5
    }

    public enum SystemFunction
    {
        /// <summary>
        /// AuthenticateUser is 0, so an unset value means AuthenticateUser rather than None.
        /// </summary>
        AuthenticateUser = 0,
        Initialize = 1,
        UpdateTime = 2,
        LogoutUser = 3,
        UnblockUser = 4,
        DisableSecureElement = 5,
        None = 6
    }
}
