/*
 * Flat is value 0, so an unset field defaults to Flat, not Unknown.
 */
namespace Common_Journal.General.Enumerals
{
    public enum KeyboardKeyType
    {
        Flat,
        Hub,
        Unknown
    }
}
