/*
 * Barcode subtype that adds no members; all its data comes from ABarcode.
 */
namespace Common_Journal.Helper.Barcode
{
    public class AENCode13 : ABarcode
    {
    }
}
