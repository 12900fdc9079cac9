/*
 * Byte encoding choice: Character (0, default) or Number (1).
 */
namespace MiriRex.Helper
{
    public enum ByteEncoding
    {
        Character,
        Number
    }
}
