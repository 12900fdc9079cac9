/*
 * Units an item is measured in; None is value 0 and the default.
 */
namespace Common_Journal.General.ISO
{
    public enum ItemUnits
    {
        None,
        Meter,
        Kg,
        Piece,
        L
    }
}
