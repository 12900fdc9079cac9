/*
 * Display formats for a byte list, fixed at values 0 to 3.
 */
namespace TSE_GUICommon.General.ByteList
{
    public enum ByteListViewStyle
    {
        HexadecimalString = 0,
        Ascii = 1,
        UTF8 = 2,
        Numeric = 3
    }
}
