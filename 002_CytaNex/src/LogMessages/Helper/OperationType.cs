/*
 * Numbers the logged operations so that an unset value reads as Unknown.
 */
namespace CytaNex.LogMessages.Helper
{
    public enum OperationType
    {
        /// <summary>
        /// Its numbering does not match SystemFunction, so the two enums cannot be converted into
        /// each other by a cast.
        /// </summary>
        Unknown = 0,
        AuthenticateUser = 1,
        Initialize = 2,
        UpdateTime = 3,
        StartTransaction = 4,
        UpdateTransaction = 5,
        FinishTransaction = 6,
        LogOut = 7,
        UnBlockUser = 8,
        DisableSecureElement = 9
    }
}
