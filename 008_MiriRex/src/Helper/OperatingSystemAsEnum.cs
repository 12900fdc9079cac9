/*
 * Names Windows versions and Unknown, numbered implicitly in listing order rather than release
 * order.
 */
namespace MiriRex.Helper
{
    public enum OperatingSystemAsEnum
    {
        WindowsVista,
        WindowsXP,
        Windows7,
        Windows8,
        Windows98,
        WindowsME,
        Windows2000,
        Server2003,
        /// <summary>
        /// Unknown is 8, so Windows11 gets 9 and Windows10 gets 10.
        /// </summary>
        Unknown,
        Windows11,
        Windows10
    }
}
