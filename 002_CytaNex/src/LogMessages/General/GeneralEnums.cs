/*
 * Time encodings for log messages, and the two user roles.
 */
namespace CytaNex.LogMessages.General
{
    public enum TimeFormat
    {
        /// <summary>
        /// An unset TimeFormat reads as utcTime, and Unknown is 3.
        /// </summary>
        utcTime = 0,
        generalizedTime = 1,
        unixTime = 2,
        Unknown = 3,
        utcTimeWithSeconds = 4,
        generalizedTimeWithMilliseconds = 5
    }

    public enum UserRole
    {
        Admin = 0,
        TimeAdmin = 1
    }
}
