/*
 * Lists keyboard kinds as fixed integer values 0 to 2.
 */
namespace Common_Journal.General.Enumerals
{
    public enum KeyboardType
    {
        Flat = 0,
        Hub = 1,
        Unknown = 2
    }
}
