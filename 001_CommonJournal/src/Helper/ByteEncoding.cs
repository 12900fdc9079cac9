/*
 * Two byte encoding kinds: Character as 0 and Number as 1.
 */
namespace Common_Journal.Helper
{
    public enum ByteEncoding
    {
        Character = 0,
        Number = 1
    }
}
