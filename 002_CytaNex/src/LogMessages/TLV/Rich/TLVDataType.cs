/*
 * Says how the value bytes of a TLV element are to be read.
 */
namespace CytaNex.LogMessages.TLV.Rich
{
    public enum TLVDataType
    {
        Binary = 0,
        UnsignedBcd = 1,
        SignedBcd = 2,
        TLVContainer = 3,
        Ascii = 4,
        None = 5,
        ObjectIdentifier = 6
    }
}
