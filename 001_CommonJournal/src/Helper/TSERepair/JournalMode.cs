/*
 * Journal modes with fixed values 0 to 3; None is the default.
 */
namespace Common_Journal.Helper.TSERepair
{
    public enum JournalMode
    {
        None = 0,
        EJALL = 1,
        IXNOVIK = 2,
        Multiple = 3
    }
}
