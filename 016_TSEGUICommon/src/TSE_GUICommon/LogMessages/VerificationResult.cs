/*
 * Verification outcomes; NotVerified, the zero value, is the default.
 */
namespace TSE_GUICommon.LogMessages
{
    public enum VerificationResult
    {

        NotVerified,
        Verified,
        Invalid,
    }
}
